/*
 * Drives a program step pane: it builds a tree control and its columns, then keeps the tree rows
 * matched to a list of program steps loaded as XML from ClientServices. SetContext must run first,
 * because it supplies the binder and workpaper IDs, the licence and a file notification that later
 * triggers RefreshProgramStepPane. A refresh deserializes the XML into a new list, adds or updates
 * a row per step, removes rows whose steps disappeared, then makes that list the active one.
 * Checkbox events change IsSelected on rows and on the active list, cascading through children and
 * ancestors. The update handler sends the selected steps back through ClientServices.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml;
using Galdalin.KnowledgeCoach.Services;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Drawing;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.CommonControls;
using System.Linq;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// Marked Serializable and derived from MarshalByRefObject, so it can be handed across
    /// application domain boundaries by reference. Most public methods catch and trace their own
    /// exceptions, so a failure leaves the pane unchanged instead of reaching the caller. The UI
    /// property and ActRecursively do not catch.
    /// </summary>
    [Serializable]
    public class ProgramStepHelper : MarshalByRefObject, IProgramStepPaneHelper
    {
        #region Variable Declaration

        /// <summary>
        /// When true, programStepPane_OnUpdateWorkpaper shows a message and returns before anything
        /// is sent. The value comes only from ShowCustomizationNotCompleteMessage.
        /// </summary>
        private Boolean m_showCustomizationNotCompleteMessage = false;

        /// <summary>
        /// The program step list the tree currently mirrors. RefreshProgramStep looks incoming IDs
        /// up here to choose between updating and adding a row. A refresh replaces it only after
        /// all rows have been processed. It stays null until SetContext assigns an empty list.
        /// </summary>
        private BaseProgramStepDataList activeProgramLists = null;
        /// <summary>
        /// Created in InitializeProgramStep before PopulateColumns runs. PopulateColumns then seeds
        /// it with default widths for the name and assertion columns. The settings methods
        /// deserialize into it and serialize it back out.
        /// </summary>
        private ProgramStepSettings programStepSetting = null;
        /// <summary>
        /// Set by the pane's applicable-steps toggle. When true, not-applicable steps are hidden by
        /// RefreshContents and by UpdateINodeRowDataWithProgramStep.
        /// </summary>
        bool bDisplayOnlyApplicableSteps = false;

        /// <summary>
        /// These column keys do two jobs. They name the column definitions in PopulateColumns, and
        /// they are the keys for GetRowData, SetRowData and INodeData.ColumnName on every row.
        /// Changing one string changes both uses.
        /// </summary>
        private string colProgramStep = "Program Step";
        private string colStatusIcon = "StatusIcon";
        private string colTMAIcon = "TMAIcon";
        private string colCustomStep = "CustomSteps";
        private string colAssertions = "Assertions";
        private string colProgramStepSelected = "ProgramStepSelections";

        /// <summary>
        /// Suffix for the extra description row that each top-level step gets. A step with ID "X"
        /// has a main row "X" and a description row "X" plus this suffix.
        /// UpdateINodeRowDataWithProgramStep finds that row again with the same concatenation.
        /// </summary>
        string descriptionID = "psdescription";
        /// <summary>
        /// A single drag object reused for every drag. TreeViewControl_OnItemDragged overwrites its
        /// DragDropItems each time, and its dropped event is forwarded through
        /// OnDragDropItemDropped.
        /// </summary>
        DragDropDataObject dragDropElements;
        Dictionary<string, List<string>> selectedProgramStepDataList = new Dictionary<string, List<string>>();
        /// <summary>
        /// IDs of the selected steps, taken after the last refresh or workpaper update.
        /// ProgramPane_OnNodeCheckedChanged compares the current selection with it to decide
        /// whether the update action is enabled.
        /// </summary>
        List<string> allSelectedNodes = new List<string>();
        /// <summary>
        /// Context supplied by SetContext. Its BinderID, WorkpaperInstanceID, WorkpaperPath,
        /// TitleID and DataBindingKey are read by the server calls here, so most methods need
        /// SetContext to have run first.
        /// </summary>
        private IInfoToProgramStepPane m_InfoToProgramStepPane = null;
        private NotificationHelper notificationHelper = null;
        private KCLicense kcLicence = null;
        public event DragDropItemDropped OnDragDropItemDropped;
        public event ViewAnswerEffects OnViewAnswerEffects;
        public event ProgramStepPaneSizeChanged OnProgramStepPaneSizeChanged;
        public event RefreshWorkpaperFromAddIns OnRefreshWorkpaper;
        public event CustomPSL OnCustomPSL;
        /// <summary>
        /// Flag to avoid entering trashing calls to notified() in refreshprogramsteps pane()
        /// </summary>
        private bool m_RefreshInProgress = false;
        #endregion

        #region Properties

        /// <summary>
        /// Assigned in InitializeProgramStep. Apart from the UI getter, the code dereferences it
        /// without a null check.
        /// </summary>
        public IProgramStepPaneControl ProgramPane { get; set; }

        /// <summary>
        /// Exposes the pane's control for hosting. Returns null when no pane has been created.
        /// </summary>
        public System.Windows.Forms.Control UI
        {
            get
            {
                if (this.ProgramPane == null)
                {
                    return null;
                }

                return ProgramPane.UI;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Builds the pane, attaches the event handlers and defines the columns. An exception is
        /// traced and the object is still constructed, possibly only partly initialised.
        /// </summary>
        public ProgramStepHelper()
        {
            using (new FunctionTimer())
            {
                try
                {
                    InitializeProgramStep();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Refreshes an existing tree row from new step data. It does nothing when no row has that
        /// ID; adding rows is left to RefreshProgramStep. After the row is rewritten, the parent's
        /// tri-state box is recomputed.
        /// </summary>
        public void UpdateProgramStep(IProgramStepData programData)
        {
            try
            {
                // Get the Treedata associated with the ID.
                INodeRowData nodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programData.ID);
                if (nodeData != null)
                {
                    // Update the Treedata with the program data 
                    UpdateINodeRowDataWithProgramStep(programData, ref nodeData);
                    // The row was edited in place through the ref parameter, so it is pushed back
                    // to the tree to redraw.
                    ProgramPane.TreeViewControl.UpdateNodeData(nodeData);

                    // Update Parent check status
                    UpdateCheckedStatusForParent(programData, nodeData);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Selects the row only when the ID exists in the active list. An ID known only to the tree
        /// is ignored, and so are null or empty IDs.
        /// </summary>
        public void SelectProgramStep(string id)
        {
            try
            {
                if (id == null || id == string.Empty)
                    return;

                IProgramStepData programData = null;
                programData = this.activeProgramLists[id];
                if (programData != null)
                {
                    ProgramPane.TreeViewControl.SelectNode(id);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Unlike SelectProgramStep, this does not check the active list. It passes any non-empty
        /// ID straight to the tree.
        /// </summary>
        public void SelectandCheckProgramStep(string id)
        {
            try
            {
                if (id == null || id == string.Empty)
                    return;
                ProgramPane.TreeViewControl.SelectandCheckNode(id);
            }
            catch (Exception ex)
            {

                HandleException(ex);

            }

        }

        public void SelectandUnCheckProgramStep(string id)
        {
            try
            {
                if (id == null || id == string.Empty)
                    return;
                ProgramPane.TreeViewControl.SelectandUnCheckNode(id);

            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Called by PerformDelete for steps that no longer exist. A step with no tree row is
        /// ignored.
        /// </summary>
        private void RemoveProgramStep(IProgramStepData programStepData)
        {
            try
            {
                // Get the Treedata associated with the ID.
                INodeRowData nodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programStepData.ID);
                if (nodeData != null)
                {
                    ProgramPane.TreeViewControl.RemoveNode(nodeData);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

		/// <summary>
		/// Order matters here. The context and an empty active list come first, then the licence is
		/// fetched and applied, then file notifications are started, and finally the audit area is
		/// selected. A null argument returns at once and keeps any earlier context.
		/// </summary>
		public void SetContext(IInfoToProgramStepPane infoToProgramStepPane)
		{
			try
			{
                if (infoToProgramStepPane == null)
                    return;
                this.m_InfoToProgramStepPane = infoToProgramStepPane;
                // An empty list means the first refresh finds no existing steps, so every incoming
                // step is added as a new row.
                this.activeProgramLists = new BaseProgramStepDataList(null);

                // The licence is fetched per binder and stored in kcLicence, which SetupLicence
                // reads on the next line.
                kcLicence = ClientServices.GetWorkpaperLicence(this.m_InfoToProgramStepPane.BinderID);

                this.SetupLicence();

                    // Watches a per-instance file: for instance ID "W1" the name is "PS_W1.xml",
                    // inside the AutoRefreshNotification folder under WorkpaperPath. A change
                    // there raises Notified, which triggers a refresh.
                    this.notificationHelper = new NotificationHelper("PS_" + this.m_InfoToProgramStepPane.WorkpaperInstanceID + ".xml", m_InfoToProgramStepPane.WorkpaperPath + "\\AutoRefreshNotification");
                    this.notificationHelper.InitializeNotification();
                    // The handler can be raised on a non-UI thread. notificationHelper_Notified
                    // therefore marshals to the tree control's thread before refreshing.
                    this.notificationHelper.Notified += new NotificationHelper.NotifiedDelegate(notificationHelper_Notified);
                    this.SetAuditArea();
                    this.ProgramPane.EnableDisableProgramStepPane(false);
                
				return;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

		}

        /// <summary>
        /// Resets the shared licence check and configures it for this title. It depends on
        /// kcLicence and m_InfoToProgramStepPane, so calling it before SetContext only produces a
        /// traced exception.
        /// </summary>
        public void SetupLicence()
        {
            try
            {
                Factory.GetLicenceCheck().ResetLicence();
                Factory.GetLicenceCheck().SetupLicence(kcLicence, m_InfoToProgramStepPane.TitleID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Notication has changed in data, do AutoRefresh
        /// </summary>
        void notificationHelper_Notified()
        {
            // Reacts to a change notification by reloading the pane from the server.
            try
            {
                using (new FunctionTimer())
                {
                    // Skips the notification while a refresh is already running, so a change
                    // raised during a refresh does not start a nested refresh.
                    if (!this.m_RefreshInProgress)
                    {

                        // Control.Invoke runs RefreshProgramStepPane synchronously on the thread
                        // that owns the tree control, and this thread waits until it finishes.
                        if (ProgramPane.TreeViewControl.TreeViewControl.InvokeRequired)
                        {
                            //This refresh happened on a seperate thread and hence "RefreshWorkpaper()" is getting called from the seperate thread.
                            //We found that procedure calls were failing intermittently if we make calls from two different threads
                            //Hence, we are creating a "Delegate" to force call from the same UI control thread
                            ProgramPane.TreeViewControl.TreeViewControl.Invoke(new MethodInvoker(this.RefreshProgramStepPane));
                        }
                        else
                        {
                            this.RefreshProgramStepPane();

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
        /// Returns selected Snapshot
        /// </summary>
        /// <returns></returns>
        private List<string> GetSelectedSnapShot()
        {
            // Walks the whole active tree depth first through ActRecursively and collects the ID
            // of every selected step at any level. If an exception occurs, the IDs gathered so far
            // are returned. A null active list gives an empty result.
            List<string> selectedNodes = new List<string>();
            try
            {
                ProgramStepHelper.ActRecursively(this.activeProgramLists, (n) => { if (n.IsSelected) selectedNodes.Add(n.ID); });
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return selectedNodes;
        }

        /// <summary>
        /// Reloads the pane from the server, merges the result into the tree, disables the update
        /// action and retakes the selection snapshot. The notification handler calls it, and the
        /// refresh flag guards it against re-entry.
        /// </summary>
        public void RefreshProgramStepPane()
        {
			try
			{
                this.m_RefreshInProgress = true;
                String psls = ClientServices.GetPaneProgramSteps(this.m_InfoToProgramStepPane.BinderID, this.m_InfoToProgramStepPane.WorkpaperInstanceID, false);
                BaseProgramStepDataList programListData = new BaseProgramStepDataList(null);
                // A null or empty answer leaves programListData empty. The merge then removes
                // every existing row, because PerformDelete finds none of the old IDs in the new
                // list.
                if (!string.IsNullOrEmpty(psls))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(psls);
                    programListData.Deserialize(doc);
                }

                RefreshProgramStepPane(programListData);
                // Right after a reload the tree matches the server, so there is nothing to send
                // and the update action is turned off.
                ProgramPane.WorkPaperUpdateEnabled(false);

                m_RefreshInProgress = false;

                // The snapshot is taken after the merge, so later checkbox changes are compared
                // against the freshly loaded selection.
                this.allSelectedNodes = this.GetSelectedSnapShot();
                return;
			}
			catch (Exception ex)
			{
                HandleException(ex);
                // The flag is cleared here as well, so a failed refresh does not suppress every
                // later notification.
                m_RefreshInProgress = false;
            }
        }

        /// <summary>
        /// Merges a new list into the tree in this order: add or update each top-level step
        /// (recursing into children), delete rows whose steps are gone, update the header checkbox,
        /// then replace activeProgramLists. The replacement comes last because RefreshProgramStep
        /// and PerformDelete both read the old list to tell existing steps from new ones.
        /// </summary>
        private void RefreshProgramStepPane(BaseProgramStepDataList newProgramLists)
        {
            try
            {
                string nextPsID = null;
                for (int i = 0; i < newProgramLists.Count; i++)
                {
                    IProgramStepData programData = newProgramLists[i];
                    // Each step receives the ID of the next sibling, or an empty string for the
                    // last one. For top-level steps [A, B, C], A gets "B", B gets "C" and C gets
                    // "". AddProgramStep passes this ID on to the tree's AddChild.
                    nextPsID = newProgramLists.Count > (i + 1) ? newProgramLists[i + 1].ID : string.Empty;
                    RefreshProgramStep(programData, string.Empty, nextPsID);                                            
                }
                
                // Perform Delete 
                PerformDelete(newProgramLists, this.activeProgramLists);
                
                // Update Column Check box state
                UpdateColumnCheckedState();
                
                // Update with New Program lists
                activeProgramLists = newProgramLists;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Brings one step and its subtree into the tree. A step whose ID is already in the active
        /// list is updated; otherwise it is added under parentId. Children are handled recursively
        /// with this step's ID as their parent. A null step is ignored.
        /// </summary>
        public void RefreshProgramStep(IProgramStepData programStepData, string parentId, string prevPsID)
        {
            try
            {
                if (programStepData == null)
                    return;

                // Looked up in the old active list, because activeProgramLists is replaced only
                // after the whole refresh.
                IProgramStepData existingPS = activeProgramLists[programStepData.ID];
                if (existingPS != null)
                {
                    UpdateProgramStep(programStepData);
                }
                else
                {
                    AddProgramStep(programStepData, parentId, prevPsID);
                }


                // Children are processed after their own row exists, so AddProgramStep can find
                // the parent row; an add under a missing parent row returns without adding. Each
                // child receives its next sibling's ID, as at the top level.
                if (programStepData.ChildProgramSteps != null)
                {
                    string nextPSid = string.Empty;
                    for (int i = 0; i < programStepData.ChildProgramSteps.Count; i++)
                    {
                        IProgramStepData childPSdata = programStepData.ChildProgramSteps[i];
                        nextPSid = programStepData.ChildProgramSteps.Count > (i + 1) ? programStepData.ChildProgramSteps[i + 1].ID : string.Empty;

                        RefreshProgramStep(childPSdata, programStepData.ID, nextPSid);
                    }
                }

                // The row's tri-state box is set only after all children have been processed,
                // because it depends on whether any descendant is unselected.
                INodeRowData childNodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programStepData.ID);
                if (childNodeData != null)
                {
                    UpdateCheckedStatus(programStepData, childNodeData);
                }

                // The parent's box is recomputed only for steps that already existed and are now
                // unselected.
                if (existingPS != null && !programStepData.IsSelected && childNodeData != null)
                {
                    UpdateCheckedStatusForParent(programStepData, childNodeData);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

        }

        /// <summary>
        /// Parses the string and applies it. A null or empty string leaves the document without a
        /// root element, so nothing is deserialized and the current settings are simply reapplied.
        /// </summary>
        public void SetProgramStepPaneSettings(string strColumnSetting)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                if (strColumnSetting != null && strColumnSetting != string.Empty)
                {
                    doc.LoadXml(strColumnSetting);
                }
                SetProgramStepPaneSettings(doc.DocumentElement);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Deserializes into the existing settings object when a node is given, pushes the column
        /// settings to the tree, and registers the control. With a null node, the defaults from
        /// PopulateColumns or earlier settings are applied unchanged.
        /// </summary>
        public void SetProgramStepPaneSettings(XmlNode columnSettingNode)
        {
            try
            {
                if (columnSettingNode != null)
                    programStepSetting.Deserialize(columnSettingNode);

                this.ProgramPane.TreeViewControl.SetColumnAttributes(this.programStepSetting.ProgramStepColumnSettings);
                this.ProgramPane.RegisterControl();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        public void EnableDisableProgramStepPane(bool isDisableProgramStepPane)
        {
            try
            {
                this.ProgramPane.EnableDisableProgramStepPane(isDisableProgramStepPane);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Serializes the current settings into a new XML document. Returns null if that fails.
        /// </summary>
        public XmlNode GetProgramStepSettings()
        {
            try
            {
                XmlDocument settingsDocument = new XmlDocument();
                return this.programStepSetting.Serialize(ref settingsDocument);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            return null;
        }

        /// <summary>
        /// Reads the live column settings from the pane into the stored list, then serializes them
        /// into a document parsed from strXML and returns its OuterXml. Returns null if strXML is
        /// not valid XML or any step throws.
        /// </summary>
        public string GetProgramStepSettingData(string strXML)
        {
            try
            {
                XmlDocument settingsDocument = new XmlDocument();
                settingsDocument.LoadXml(strXML);
                this.ProgramPane.GetProgramStepSettings(programStepSetting.ProgramStepColumnSettings);
                return this.programStepSetting.Serialize(ref settingsDocument).OuterXml;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            return null;
        }

        /// <summary>
        /// Finds the audit area whose ID equals the context's DataBindingKey among the areas
        /// appended to this workpaper, and selects it by name in the pane. No match leaves the
        /// pane's selection unchanged.
        /// </summary>
        public void SetAuditArea()
        {   
            Galdalin.KnowledgeCoach.Interface.IAuditArea auditArea = null;
            try
            {
                Galdalin.KnowledgeCoach.Interface.AuditAreaDataList InheritingAuditArea = ClientServices.GetAllAppendedAuditArea(this.m_InfoToProgramStepPane.BinderID, m_InfoToProgramStepPane.WorkpaperInstanceID);
                auditArea = InheritingAuditArea.GetAuditAreaById(m_InfoToProgramStepPane.DataBindingKey);

                if (auditArea != null)
                {                   
                    this.ProgramPane.SelectAuditArea(auditArea.Name);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Stores the flag that makes the update handler show the "customization not complete"
        /// message and stop while the flag is true.
        /// </summary>
        public void ShowCustomizationNotCompleteMessage(Boolean isCustomizationComplete)
        {
            try
            {
                m_showCustomizationNotCompleteMessage = isCustomizationComplete;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return;
        }
       #endregion

        #region Event Handler
            /// <summary>
            /// Applies the applicable-only filter and then redraws the header checkbox. That
            /// checkbox is computed from the tree's step nodes, which may change when rows are
            /// hidden or shown.
            /// </summary>
            private void ProgramPane_OnDisplayApplicableSteps(bool isShowApplicableSteps)
            {
                try
                {
                    DisplayApplicableSteps(isShowApplicableSteps);

                    // Update Column Check box state
                    UpdateColumnCheckedState();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
			/// <summary>
			/// Stores the filter and walks the whole active list to hide or show not-applicable
			/// rows. Rows of applicable steps are not touched.
			/// </summary>
			private void DisplayApplicableSteps(bool bIsShowApplicableSteps)
			{
				try
				{
					bDisplayOnlyApplicableSteps = bIsShowApplicableSteps;
					RefreshContents(activeProgramLists, null, null);
				}
				catch (Exception ex)
				{
					HandleException(ex);
				}
			}

			/// <summary>
			/// Sends the current selection to the server, or reloads from the server when the user
			/// cancels the delete warning. It then resets the snapshot, disables the update action
			/// and raises OnRefreshWorkpaper. It always returns false, including when blocked by
			/// the customization message or after an exception.
			/// </summary>
			private bool programStepPane_OnUpdateWorkpaper()
			{
				try
				{
                    #region Program step customization not complete
					if (m_showCustomizationNotCompleteMessage)
					{
                        string title = ResourceHelper.GetMessageCaption();
                        MessageBox.Show(ResourceHelper.GetString("Msg_customization_notcomplete"), title);
						return false;
					}
                    #endregion Program step customization not complete

						XmlDocument doc = new XmlDocument();
						// Counts top-level steps only. With 10 steps the bar is reset to run 1 to
						// 10, then jumps to 5 and 10 before it is hidden.
						int totalCount = activeProgramLists.Count;

						ProgramPane.ProgressBarControl.ResetProgressStatus(1, totalCount, 1);
						ProgramPane.ProgressBarControl.Visible = true;

						// Only the selected steps are serialized. The same XML is checked first
						// and then sent.
						XmlNode serializedNode = activeProgramLists.SerilaizeSelected(ref doc);
                        // When CheckProgramSteps returns true the update goes ahead without
                        // asking. Otherwise the delete warning is shown, and only OK sends the
                        // update.
                        bool checkdelete = ClientServices.CheckProgramSteps(this.m_InfoToProgramStepPane.BinderID, this.m_InfoToProgramStepPane.WorkpaperInstanceID, serializedNode.OuterXml);

                        if (checkdelete || KCMessageBox.Show(ResourceHelper.GetString("Msg_DeletePs_Warning"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OKCancel) == DialogResult.OK)
						{
							ClientServices.UpdateProgramStepPaneData(this.m_InfoToProgramStepPane.BinderID, this.m_InfoToProgramStepPane.WorkpaperInstanceID, serializedNode.OuterXml);
						}
						else
						{
							// On cancel, the pane is rebuilt from the server list. CopyIsSelected
							// carries the user's current selections into that list, so checkbox
							// changes survive even though nothing was sent.
							string psls = ClientServices.GetPaneProgramSteps(this.m_InfoToProgramStepPane.BinderID, this.m_InfoToProgramStepPane.WorkpaperInstanceID, false);
							BaseProgramStepDataList programListData = new BaseProgramStepDataList(null);
							if (!string.IsNullOrEmpty(psls))
							{
								doc = new XmlDocument();
								doc.LoadXml(psls);
								programListData.Deserialize(doc);
								// CopyIsSelected runs only when the server returned data. With an
								// empty answer the pane is emptied and the selections are lost.
								programListData.CopyIsSelected(activeProgramLists);
							}

							RefreshProgramStepPane(programListData);
						}

						ProgramPane.ProgressBarControl.UpdateProgressStatus(totalCount / 2);
						ProgramPane.ProgressBarControl.UpdateProgressStatus(totalCount);
						ProgramPane.ProgressBarControl.Visible = false;

						// After the update the saved state is the new baseline, so the next
						// checkbox change is compared against it.
						this.allSelectedNodes = this.GetSelectedSnapShot();
                        ProgramPane.WorkPaperUpdateEnabled(false);
                        // Refresh Update Program Step. Follow On Effect Details
                        if (OnRefreshWorkpaper != null)
                        {
                            OnRefreshWorkpaper();
                        }

					return false;
				}
				catch (Exception ex)
				{
					HandleException(ex);
					return false;
				}
			}

            /// <summary>
            /// Forwards the pane's event to OnCustomPSL subscribers. Exceptions from subscribers
            /// are traced.
            /// </summary>
            private void ProgramPane_OnCustomPSL()
            {
                try
                {
                    if (OnCustomPSL != null)
                        OnCustomPSL();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            /// <summary>
            /// Order on a checkbox change: confirm the removal of modified steps, set this step's
            /// selection, cascade to children and possibly ancestors, refresh the parent's
            /// tri-state and the header box, then compare the selection with the snapshot to enable
            /// or disable the update action.
            /// </summary>
            private void ProgramPane_OnNodeCheckedChanged(bool bIsChecked, INodeRowData nodeData, string columnName)
            {

                try
                {
                    if (nodeData == null)
                        return;

                    if (columnName == string.Empty)
                    { // Expand/Collapse Event, check the program setion seleciton state
                        // For expand and collapse events the check value comes from the row's
                        // stored selection cell, not from the argument.
                        bIsChecked = CommonFunctions.GetBoolSafely(nodeData.GetRowData(colProgramStepSelected).ToString(), false);
                    }

                    IProgramStepData programData = activeProgramLists[nodeData.ID];
                    // Unchecking a step that is, or contains, a modified step asks for
                    // confirmation. Answering No restores the step as selected and redraws its
                    // box, its parent's box and the header, then returns without touching
                    // children.
                    if (IsProgramStepModified(programData) && !bIsChecked)
                    { // Revert back 
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStep_Custom_Removed"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            // Only the data flag is forced back to true here. UpdateCheckedStatus
                            // redraws the row from that flag.
                            if (!programData.IsSelected)
                            {
                                programData.IsSelected = true;
                            }
                            UpdateCheckedStatus(programData, nodeData);
                            UpdateCheckedStatusForParent(programData, nodeData);
                            // Update Column Check box state
                            UpdateColumnCheckedState();
                            return;
                        }
                    }

                    // Update the DataList
                    UpdateProgramStepSelection(nodeData, programData, bIsChecked, false);

                    // Update the Child 
                    SetChildProgramStepsData(programData, nodeData, bIsChecked, true);

                    // Update Parent if any changed
                    UpdateCheckedStatusForParent(programData, nodeData);

                    // Update Column Check box state
                    UpdateColumnCheckedState();


                    // Compares the new selection with the snapshot as sets, by counting matching
                    // pairs across both lists. With snapshot {A, B} and current {B, A} there are 2
                    // matches out of 2, so the lists are equal and update stays disabled. With
                    // current {A, C} there is only 1 match, so update is enabled. Lists of
                    // different length are never equal.
                    var tempSelectedsteps = this.GetSelectedSnapShot();
                    bool areListsEqual = false;
                    if (tempSelectedsteps.Count == this.allSelectedNodes.Count)
                        areListsEqual = tempSelectedsteps.SelectMany(n => this.allSelectedNodes, (n, m) => new { n, m }).Where(e => e.n.IsStringEqual(e.m)).Select(e => e.n).Count() == tempSelectedsteps.Count;
                    ProgramPane.WorkPaperUpdateEnabled(!areListsEqual);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }

            }

            /// <summary>
            /// Sets the header image of the selection column from GetNodeCheckedStatus: all
            /// checked, all unchecked, or mixed. Images are scaled by the pane's ScaleFactor.
            /// </summary>
            private void UpdateColumnCheckedState()
            {
                try
                {
                    INodeColumn headerNode = ProgramPane.TreeViewControl.GetTreeViewColumnData(colProgramStepSelected);
                    CheckState state = GetNodeCheckedStatus();

                    if (state == CheckState.Checked)
                    {
                        headerNode.HeaderImage = ResourceHelper.GetImage("ExtendedChecked").ScaleKC(this.ProgramPane.ScaleFactor);
                    }
                    else if (state == CheckState.Indeterminate)
                    {
                        headerNode.HeaderImage = ResourceHelper.GetImage("ExtendedTriState").ScaleKC(this.ProgramPane.ScaleFactor);
                    }
                    else if (state == CheckState.Unchecked)
                    {
                        headerNode.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked").ScaleKC(this.ProgramPane.ScaleFactor);
                    }
                    ProgramPane.TreeViewControl.ChangeHeaderImage(headerNode);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

            /// <summary>
            /// A click on the expand or collapse button expands or collapses everything. Any other
            /// expand-state change only recomputes the button's state from the rows.
            /// </summary>
            private void ProgramPane_OnViewExpandedCollapsed(ExpandState isExpanded, bool isExpandClick)
            {
                try
                {
                    if (isExpandClick)
                    {
                        if (isExpanded == ExpandState.Expand)
                        {
                            ProgramPane.TreeViewControl.ExpandAll();
                        }
                        else if (isExpanded == ExpandState.Collapse)
                        {
                            ProgramPane.TreeViewControl.CollapseAll();
                        }
                    }
                    else
                    {
                        GetNodeExpandStatus();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            
            /// <summary>
            /// The expand and collapse button state comes from the rows: all expanded, all
            /// collapsed, or Intermediate. None is used when there are no rows.
            /// </summary>
            public void GetNodeExpandStatus()
            {
                // Scanning stops as soon as both states have been seen, because the result is then
                // Intermediate. For example, rows expanded, collapsed, expanded stop at the second
                // row with Intermediate; three expanded rows give Expand.
                try
                {
                    bool anyVisibleCollapsed = false;
                    bool anyVisibleExpanded = false;

                    // By default, Assume all collapsed
                    ExpandState isExpanded = ExpandState.Collapse;

                    // Only the nodes returned by the tree's GetProgramStepNodes are considered. An
                    // empty or null result gives None.
                    List<INodeRowData> programStepList = ProgramPane.TreeViewControl.GetProgramStepNodes();
                    if (programStepList != null && programStepList.Count > 0)
                    {
                        foreach (INodeRowData nodeData in programStepList)
                        {
                            if (nodeData.IsExpanded)
                            {
                                anyVisibleExpanded = true;
                            }
                            else
                            {
                                anyVisibleCollapsed = true;
                            }
                            if ((anyVisibleExpanded == true) && (anyVisibleCollapsed == true))
                            {
                                break;
                            }
                        }

                        if (anyVisibleExpanded == true && anyVisibleCollapsed == false)
                        {
                            isExpanded = ExpandState.Expand;
                        }
                        else if (anyVisibleCollapsed == true && anyVisibleExpanded == false)
                        {
                            isExpanded = ExpandState.Collapse;
                        }
                        else
                        {
                            isExpanded = ExpandState.Intermediate;
                        }
                    }
                    else
                    {
                        isExpanded = ExpandState.None;
                    }
                    
                    ProgramPane.SetExpandCollapseState(isExpanded);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            } 

            /// <summary>
            /// Puts the XML of the selected steps into the shared drag object and returns it as the
            /// drag payload. Returns null if serialization fails, for example before SetContext
            /// when the active list is null.
            /// </summary>
            private object TreeViewControl_OnItemDragged()
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    XmlNode selectedNode = activeProgramLists.SerilaizeSelected(ref doc);
                    string selectedItems = selectedNode.OuterXml;
                    dragDropElements.DragDropItems = selectedItems;
                    return dragDropElements;
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }

                return null;
            }
        #endregion

        #region Local Methods

			/// <summary>
			/// Order matters: settings exist before PopulateColumns adds default widths to them,
			/// and the pane exists before its events are attached and its ScaleFactor is read for
			/// column widths.
			/// </summary>
			private void InitializeProgramStep()
			{
				using (new FunctionTimer())
				{
					try
					{
						programStepSetting = new ProgramStepSettings();

						// Initialize Control
						ProgramPane = new ProgramStepPaneControl();

						// Attach the Events
						ProgramPane.OnUpdateWorkpaper += new UpdateWorkPaper(programStepPane_OnUpdateWorkpaper);
                        ProgramPane.OnCustomPSL += new CustomPSL(ProgramPane_OnCustomPSL);
						ProgramPane.OnViewExpandedCollapsed += new ExpandCollapseView(ProgramPane_OnViewExpandedCollapsed);
						ProgramPane.OnNodeCheckedChanged += new NodeChecked(ProgramPane_OnNodeCheckedChanged);
						ProgramPane.OnDisplayApplicableSteps += new DisplayApplicableSteps(ProgramPane_OnDisplayApplicableSteps);
						ProgramPane.OnItemDragged += new ItemsDragged(TreeViewControl_OnItemDragged);
						ProgramPane.TreeViewControl.OnItemDropped += new ItemsDropped(TreeViewControl_OnItemDropped);
						ProgramPane.TreeViewControl.OnNodeSelected += new NodeSelected(TreeViewControl_OnNodeSelected);
						ProgramPane.OnColumnStateChanged += new ColumnStateChanged(programPane_OnColumnStateChanged);
                        ProgramPane.OnCheckForLicence += new CheckForLicence(programPane_OnCheckForLicence);
						ProgramPane.OnViewAnswerEffects += new ViewAnswerEffects(programPane_OnAnswerEffects);

						// The drag object is created once here and reused for every drag; its
						// dropped event is forwarded through
						// ProgramStepHelper_OnDragDropItemDropped.
						dragDropElements = new DragDropDataObject();
						dragDropElements.OnDragDropItemDropped += new DragDropItemDropped(ProgramStepHelper_OnDragDropItemDropped);

						PopulateColumns();
						return;
					}
					catch (Exception ex)
					{
						HandleException(ex);
					}
				}					
		}

			/// <summary>
			/// Forwards the pane's answer-effects request to OnViewAnswerEffects subscribers.
			/// Exceptions are traced.
			/// </summary>
			private void programPane_OnAnswerEffects()
			{
				using (new FunctionTimer())
				{
					try
					{
						if (OnViewAnswerEffects != null)
							this.OnViewAnswerEffects();
						return;
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
					}
				}
		}

            /// <summary>
            /// Lets the pane ask whether the licence allows checking or unchecking. Checked asks
            /// about adding, Unchecked about removing. Indeterminate, or any exception, returns
            /// false.
            /// </summary>
            private bool programPane_OnCheckForLicence(CheckState checkState)
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        if (checkState == CheckState.Checked)
                        {
                            return Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddingProgramStepTouseControl, true);
                        }
                        else if (checkState == CheckState.Unchecked)
                        {
                            return Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.RemovingProgramStepTouseControl, true);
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
			/// Handles a click on the selection column header by checking or unchecking every step.
			/// Other columns only get the header image redrawn.
			/// </summary>
			private void programPane_OnColumnStateChanged(CheckState columnCheckState, INodeColumn columnData)
			{
				try
				{
					if (columnData.Name == colProgramStepSelected)
					{
						#region Update Check for the selected Child nodes
						INodeRowData childNodeData = null;
						bool checkState = false;
						bool confirmCheck = false;
						bool isMessageBoxShown = false;
						bool isNoClick = false;
                        
                        // The update action is enabled before any change, so it stays enabled even
                        // if the user declines every removal.
                        ProgramPane.WorkPaperUpdateEnabled(true);
                        
                        if (columnData.HeaderImageRequired)
						{
							// The state passed in is replaced by one recomputed from the rows, so
							// the toggle always starts from what is actually shown.
							columnCheckState = GetNodeCheckedStatus();

							// The toggle rule: a mixed or fully checked header unchecks all rows,
							// and a fully unchecked header checks all rows.
							if (columnCheckState == CheckState.Indeterminate)
							{
								columnData.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked").ScaleKC(this.ProgramPane.ScaleFactor);
								checkState = false;
							}
							else if (columnCheckState == CheckState.Checked)
							{
								columnData.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked").ScaleKC(this.ProgramPane.ScaleFactor);
								checkState = false;
							}
							else if (columnCheckState == CheckState.Unchecked)
							{
								columnData.HeaderImage = ResourceHelper.GetImage("ExtendedChecked").ScaleKC(this.ProgramPane.ScaleFactor);
								checkState = true;
							}
							// Only top-level steps are visited here. SetChildProgramStepsData
							// carries each one's state down to its descendants.
							foreach (IProgramStepData programData in activeProgramLists)
							{
								confirmCheck = checkState;
								if (IsProgramStepModified(programData) && !confirmCheck)
								{ // Revert back 
									// The warning about removing modified steps appears at most
									// once per click. A No answer then applies to every later
									// modified step in the loop.
									if (!isMessageBoxShown)
									{
										isMessageBoxShown = true;
										if (MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStep_Custom_Removed_Multiple"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
										{
											isNoClick = true;
										}
									}
									// Modified steps are skipped when the user answered No, so
									// they stay selected.
									if (isNoClick == true)
									{ 
										continue;
									}
								}

								// The tree is updated together with the data, and children follow
								// their parent.
								childNodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programData.ID);
								UpdateProgramStepSelection(childNodeData, programData, confirmCheck, true);
								SetChildProgramStepsData(programData, childNodeData, confirmCheck, true);
							}
						}
						#endregion
					}

					// Update Column Check box state
					UpdateColumnCheckedState();
				}
				catch (Exception ex)
				{
					HandleException(ex);
				}
			}

			private void programPane_OnProgramStepPaneSizeChanged()
			{
				try
				{
					if (OnProgramStepPaneSizeChanged != null)
					{
						OnProgramStepPaneSizeChanged();
					}
				}
				catch (Exception ex)
				{

					HandleException(ex);
				}
			}


			/// <summary>
			/// Forwards the drop, with the dragged items text, to OnDragDropItemDropped
			/// subscribers.
			/// </summary>
			private void ProgramStepHelper_OnDragDropItemDropped(string draggedItems)
			{
				try
				{
					if (OnDragDropItemDropped != null)
					{
						OnDragDropItemDropped(draggedItems);
					}
				}
				catch (Exception ex)
				{
					HandleException(ex);
				}
			}
			private void TreeViewControl_OnNodeSelected(INodeRowData nodeData)
			{
			}

			private void TreeViewControl_OnItemDropped(object itemData)
			{
				
			}
        #endregion
    
            #region Columns

            /// <summary>
            /// Defines six columns in this order: selection, custom image, name, status icon, TMA
            /// icon and assertions. Only the name and assertion widths are recorded as default
            /// settings, so only those two can be restored through the settings XML.
            /// </summary>
            private void PopulateColumns()
            {
                try
                {

                    #region Selection column
                    // The pane receives the full list at the end through PopulateColumns.
                    List<INodeColumn> columnList = new List<INodeColumn>();

                    // This settings object is filled later for the name column, and a new one is
                    // created for assertions.
                    ProgramStepColumnSettings defaultColumnSettings = new ProgramStepColumnSettings();

                    TreeNodeColumn column = new TreeNodeColumn();
                    column.Name = this.colProgramStepSelected;
                    column.IsVisible = true;
                    column.HeaderName = "Program Step";
                    column.IsCellCheckChange = false;
                    column.ColumnIndex = 1;
                    column.MinimumColumnWidth = 0;
                    column.ControlType = ColumnType.TextColumn;
                    column.IsEditable = true;

                    column.HeaderImageRequired = true;
                    column.HeaderImage = Galdalin.KnowledgeCoach.Interface.ResourceHelper.GetImage("ExtendedUnChecked");

                    columnList.Add(column);
                    #endregion

                    #region Custom column
                    column = new TreeNodeColumn();
                    column.Name = this.colCustomStep;
                    column.HeaderName = "Program Step";
                    column.IsCellCheckChange = false;
                    column.ColumnIndex = 1;
                    column.MinimumColumnWidth = 0;
                    column.ControlType = ColumnType.ImageColumn;
                    column.IsEditable = true;
                    // The custom column is defined hidden; its image is also written into row data
                    // under the same key by CustomizeProgramStep.
                    column.IsVisible = false;
                    column.HeaderImageRequired = true;
                    column.ImageAlignment = ControlAlignment.Right;
                    columnList.Add(column);
                    #endregion

                    #region Name column
                    column = new TreeNodeColumn();
                    column.Name = this.colProgramStep;
                    column.HeaderName = "Program Step";
                    column.IsCellCheckChange = true;
                    column.IsVisible = true;
                    column.ColumnIndex = 1;
                    // Widths follow the display scale. With ScaleFactor.Width 1.5 the name column
                    // is 300 wide with a minimum of 177, the icon columns are 30, and the
                    // assertion column is 180.
                    column.Width = (int)Math.Round(200 * ProgramPane.ScaleFactor.Width);
                    column.MinimumColumnWidth = (int)Math.Round(118f * this.ProgramPane.ScaleFactor.Width);
                    column.ControlType = ColumnType.NodeTextButtonColumn;
                    column.IsEditable = false;
                    column.HeaderImageRequired = true;
                    columnList.Add(column);

                    // The recorded default width is the scaled width, so saved settings carry the
                    // value for the current display.
                    defaultColumnSettings.ColumnName = this.colProgramStep;
                    defaultColumnSettings.Width = column.Width;
                    this.programStepSetting.ProgramStepColumnSettings.Add(defaultColumnSettings);
                    #endregion

                    #region Status Icon  
                    column = new TreeNodeColumn();
                    column.Name = this.colStatusIcon;
                    column.HeaderName = string.Empty;
                    column.IsCellCheckChange = false;
                    column.ColumnIndex = 2;
                    column.Width = (int)Math.Round(20 * ProgramPane.ScaleFactor.Width);
                    column.ImageAlignment = ControlAlignment.Left;
                    column.MinimumColumnWidth = (int)Math.Round(20 * ProgramPane.ScaleFactor.Width); ;
                    column.ControlType = ColumnType.ImageColumn;
                    column.IsEditable = false;

                    column.IsVisible = true;
                    column.HeaderImageRequired = true;
                    columnList.Add(column);
                    #endregion

                    #region TMA Icon
                    column = new TreeNodeColumn();
                    column.Name = this.colTMAIcon;
                    column.HeaderName = " ";
                    column.IsCellCheckChange = false;
                    column.ColumnIndex = 3;
                    column.Width = (int)Math.Round(20 * ProgramPane.ScaleFactor.Width);
                    column.ImageAlignment = ControlAlignment.Left;
                    column.MinimumColumnWidth = (int)Math.Round(20 * ProgramPane.ScaleFactor.Width); ;
                    column.ControlType = ColumnType.ImageColumn;
                    column.IsEditable = false;
                    column.IsVisible = true;
                    column.HeaderImageRequired = true;
                    columnList.Add(column);
                    #endregion

                    #region Assertions

                    column = new TreeNodeColumn();
                    column.Name = this.colAssertions;
                    column.HeaderName = "Assertions";
                    column.IsCellCheckChange = false;
                    column.IsVisible = true;
                    column.Width = (int)Math.Round(120f * this.ProgramPane.ScaleFactor.Width);
                    column.MinimumColumnWidth = (int)Math.Round(120f * this.ProgramPane.ScaleFactor.Width); ;
                    column.ColumnIndex = 4;
                    column.ControlType = ColumnType.ToolTipTextColumn;
                    column.IsEditable = false;
                    column.HeaderImageRequired = false;
                    columnList.Add(column);

                    defaultColumnSettings = new ProgramStepColumnSettings();
                    defaultColumnSettings.ColumnName = this.colAssertions;
                    defaultColumnSettings.Width = column.Width;
                    this.programStepSetting.ProgramStepColumnSettings.Add(defaultColumnSettings);
                    #endregion
                    // The whole list is handed to the pane in one call, after all columns have
                    // been defined.
                    ProgramPane.PopulateColumns(columnList);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
    
            }
            #endregion

            #region Programs
                #region Program Step Data and TMA
                    /// <summary>
                    /// Removes rows for steps in activeList whose ID the new list's indexer cannot
                    /// find. A step that is still present is searched recursively for removed
                    /// children. A removed step's children are not visited, because its row is
                    /// removed as a whole.
                    /// </summary>
                    private void PerformDelete(BaseProgramStepDataList newList, BaseProgramStepDataList activeList)
                    {
                        try
                        {
                            foreach (IProgramStepData programData in activeList)
                            {
                                if (newList[programData.ID] == null)
                                {
                                    RemoveProgramStep(programData);
                                }
                                else
                                {
                                    if (programData.ChildProgramSteps != null && programData.ChildProgramSteps.Count > 0)
                                    {
                                        PerformDelete(newList, programData.ChildProgramSteps);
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
                    /// Set the customization to the node.
                    /// </summary>
                    private void SetNodeCustomization(INodeRowData nodeData, IProgramStepData programData)
                    {
                        // A fresh style is assigned first. Recommended steps then get the fixed
                        // highlight background on the name column and the row, while other steps
                        // have any existing name-column style reset to white.
                        NodeStyle nodeStyle = new NodeStyle();
                        try
                        {    
                            nodeData.NodeStyle = nodeStyle;

                            if (programData.IsRecommended)
                            {
                                INodeStyle sourceNodeStyle = nodeData.GetNodeStyle(colProgramStep);
                                // When the name column has no style yet, a new one is created so
                                // the highlight can still be applied.
                                if (sourceNodeStyle == null)
                                {
                                    sourceNodeStyle = new NodeStyle();
                                }
                                sourceNodeStyle.BackColor = Color.FromArgb(255, 235, 170);
                                nodeData.SetNodeStyle(colProgramStep, sourceNodeStyle);
                                nodeData.NodeStyle = sourceNodeStyle;
                            }
                            else
                            {
                                INodeStyle sourceNodeStyle = nodeData.GetNodeStyle(colProgramStep);
                                if (sourceNodeStyle != null)
                                {
                                    sourceNodeStyle.BackColor = Color.White;
                                    nodeData.SetNodeStyle(colProgramStep, sourceNodeStyle);
                                    nodeData.NodeStyle = sourceNodeStyle;
                                }
                            }                       
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }
                    /// <summary>
                    /// Calls the action on every step in pre-order, depth first. For A with
                    /// children A1 and A2, followed by B, the order is A, A1, A2, B. psLst must not
                    /// be null, and an empty list does nothing.
                    /// </summary>
                    public static void ActRecursively(BaseProgramStepDataList psLst,Action<IProgramStepData> action)
                    {
                        if (psLst.Count > 0)
                        {
                            foreach (IProgramStepData progData in psLst)
                            {
                                action(progData);
                                if (progData.ChildProgramSteps != null)
                                {
                                    ActRecursively(progData.ChildProgramSteps,action);
                                }
                            }
                        }
                    }
                    /// <summary>
                    /// Recursively walks the list and, for not-applicable steps that have a row,
                    /// calls HideNode with false while only applicable steps are shown and with
                    /// true otherwise. Applicable steps are left alone.
                    /// </summary>
                    private void RefreshContents(BaseProgramStepDataList programListData, INodeRowData parentNodeData, IProgramStepData parentProgramStepData)
                    {
                        try
                        {
                            if (programListData != null && programListData.Count > 0)
                            {
                                foreach (IProgramStepData programData in programListData)
                                {
                                    if (bDisplayOnlyApplicableSteps)
                                    {
                                        if (programData.IsApplicable == false)
                                        {
                                            INodeRowData nodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programData.ID);
                                            if (nodeData != null)
                                            {
                                                ProgramPane.TreeViewControl.HideNode(nodeData, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (programData.IsApplicable == false)
                                        {
                                            INodeRowData nodeData = ProgramPane.TreeViewControl.GetTreeNodeData(programData.ID);
                                            if (nodeData != null)
                                            {
                                                ProgramPane.TreeViewControl.HideNode(nodeData, true);
                                            }
                                        }
                                    }
                                    if (programData.ChildProgramSteps != null)
                                        RefreshContents(programData.ChildProgramSteps, null, programData);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }
                #endregion

                    /// <summary>
                    /// This procedure creates the tree row data for a program step.
                    /// </summary>
                    /// <returns></returns>
                    private INodeRowData CreateProgramStepData(IProgramStepData programStepData, bool bIncludeAllCustomization)
                    {
                        // Builds one tree row in two modes. With bIncludeAllCustomization true it
                        // builds the main selectable row with its own ID and the selection and
                        // custom cells. With false it builds the text-only description row, whose
                        // ID has descriptionID appended. Both modes add name, status, TMA and
                        // assertion cells.
                        try
                        {
                            ProgramStepTreeData rowData = new ProgramStepTreeData();
                            if (bIncludeAllCustomization)
                            {
                                rowData.ID = programStepData.ID;
                            }
                            else
                            {
                                rowData.ID = programStepData.ID + descriptionID;
                            }

                            // A description row cannot be selected and shows text only, which also
                            // keeps the status and TMA icons off it.
                            rowData.IsSelectable = bIncludeAllCustomization;
                            rowData.DisplayTextOnly = !(bIncludeAllCustomization);

                            rowData.Items = new List<INodeData>();

                            #region Selection column
                            ProgramStepNodeColumnData selectionNodeColumnData = new ProgramStepNodeColumnData();
                            if (bIncludeAllCustomization)
                            {
                                // The selection cell starts from the step's IsSelected value, so a
                                // newly added row shows the stored selection.
                                selectionNodeColumnData.Data = programStepData.IsSelected;
                                selectionNodeColumnData.ColumnName = this.colProgramStepSelected;
                                selectionNodeColumnData.NodeStyle = new NodeStyle();
                                rowData.Items.Add(selectionNodeColumnData);
                            }
                            #endregion

                            #region Name column
                            ProgramStepNodeColumnData programDataNodeColumnData = new ProgramStepNodeColumnData();
                            AddProgramStepDetail(programDataNodeColumnData, programStepData, bIncludeAllCustomization);
                            rowData.Items.Add(programDataNodeColumnData);
                            #endregion

                            if (bIncludeAllCustomization)
                            {
                                #region Busines Flow Column
                                ProgramStepNodeColumnData businessFlowNodeColumnData = new ProgramStepNodeColumnData();

                                #region Custom column
                                businessFlowNodeColumnData.ColumnName = this.colCustomStep;
                                businessFlowNodeColumnData.NodeStyle = new NodeStyle();
                                rowData.Items.Add(businessFlowNodeColumnData);

                                if (bIncludeAllCustomization)
                                {
                                    CustomizeProgramStep(businessFlowNodeColumnData, rowData, programStepData);
                                }
                                else
                                {
                                    businessFlowNodeColumnData.Data = null;
                                }
                                #endregion
                            #endregion
                            }
                            #region Status Column

                            ProgramStepNodeColumnData statusNodeColumnData = new ProgramStepNodeColumnData();

                            statusNodeColumnData.ColumnName = this.colStatusIcon;
                            statusNodeColumnData.NodeStyle = new NodeStyle();
                            rowData.Items.Add(statusNodeColumnData);

                            // The not-applicable icon is set only on main rows of steps whose
                            // IsApplicable is false.
                            if (programStepData.IsApplicable == false && !rowData.DisplayTextOnly)
                            {
                                NotApplicableProgramStep(statusNodeColumnData, rowData, programStepData);
                            }
                            #endregion

                            #region TMA Status Column

                            ProgramStepNodeColumnData tmaStatusNodeColumnData = new ProgramStepNodeColumnData();

                            tmaStatusNodeColumnData.ColumnName = this.colTMAIcon;
                            tmaStatusNodeColumnData.NodeStyle = new NodeStyle();
                            rowData.Items.Add(tmaStatusNodeColumnData);
                            // The TMA icon is set only on main rows with a non-empty TMA value.
                            if (!string.IsNullOrEmpty(programStepData.TMA) && !rowData.DisplayTextOnly)
                            {
                                TMAProgramStep(tmaStatusNodeColumnData, rowData, programStepData);
                            }
                            #endregion Status Column

                            #region Assertion Column
                            ProgramStepNodeColumnData assertionColumnData = new ProgramStepNodeColumnData();
                            AddAssertionColumn(assertionColumnData, programStepData, bIncludeAllCustomization);
                            rowData.Items.Add(assertionColumnData);
                            #endregion

                            // Styling is applied last, after all cells exist, and can replace the
                            // row's style with the name-column style.
                            SetNodeCustomization(rowData, programStepData);
                            return rowData;
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }

                        return null;
                    }

                    /// <summary>
                    /// Fills the name cell. A main row shows the Name and falls back to the
                    /// Description when the Name is empty. A description row gets the Description
                    /// appended to the cell's existing text, which is empty for a new cell.
                    /// </summary>
                    private void AddProgramStepDetail(INodeData programData, IProgramStepData programStepData, bool bIncludeAllCustomization)
                    {
                        try
                        {
                            programData.ColumnName = this.colProgramStep;
                            if (bIncludeAllCustomization)
                            {
                                if (programStepData.Name != null && programStepData.Name != null && programStepData.Name != string.Empty)
                                    programData.Data = programStepData.Name;
                                else if (programStepData.Description != null && programStepData.Description != null)
                                    programData.Data = programStepData.Description;
                            }
                            else
                            {
                                if (programStepData.Description != null && programStepData.Description != null)
                                    programData.Data = programData.Data?.ToString() + programStepData.Description;
                            }
                            NodeStyle nodeStyle = new NodeStyle();
                            programData.NodeStyle = nodeStyle;
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }

                    }

                    /// <summary>
                    /// On main rows, trailing semicolons are trimmed from the assertion: "A;B;"
                    /// becomes "A;B". On description rows the cell is empty. A null Assertion on a
                    /// main row throws, and the exception is traced.
                    /// </summary>
                    private void AddAssertionColumn(INodeData programData, IProgramStepData programStepData, bool bIncludeAllCustomization)
                    {
                        try
                        {
                            programData.ColumnName = this.colAssertions;
                            String assertion = programStepData.Assertion;
                            if (bIncludeAllCustomization)
                            {
                                programData.Data = assertion.TrimEnd(';');
                            }
                            else
                            {
                                programData.Data = "";
                            }
                            NodeStyle nodeStyle = new NodeStyle();

                            programData.NodeStyle = nodeStyle;
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }

                    /// <summary>
                    /// Rewrites the name cell. For rows without a description row, an empty Name
                    /// falls back to the Description. For top-level rows, the Description is
                    /// written into the description row's name cell and that row is redrawn under
                    /// the main row.
                    /// </summary>
                    private void UpdateProgramStepDetail(INodeData nodeData, IProgramStepData programStepdata, INodeRowData descriptionNode, INodeRowData nodeRowData)
                    {
                        try
                        {
                            // The cell is cleared first, so a step whose Name and Description are
                            // both null ends up with an empty name cell.
                            nodeData.Data = null;
                            if (programStepdata.Name != null && programStepdata.Name != null)
                                nodeData.Data = programStepdata.Name;

                            if (descriptionNode == null)
                            {
                                if (string.IsNullOrEmpty(programStepdata.Name) && programStepdata.Description != null)
                                    nodeData.Data = programStepdata.Description;
                            }
                                
                            else
                            {
                                foreach (INodeData data in descriptionNode.Items)
                                {
                                    if (data.ColumnName == colProgramStep)
                                    {
                                        if (programStepdata.Description != null && programStepdata.Description != null)
                                        {
                                            data.Data = programStepdata.Description;
                                            ProgramPane.TreeViewControl.UpdateNodeData(descriptionNode, nodeRowData);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }

                #region INodeRowData Methods

                    /// <summary>
                    /// Rewrites each cell of an existing row from the step, matching cells by
                    /// column name, then reapplies the row style.
                    /// </summary>
                    private void UpdateINodeRowDataWithProgramStep(IProgramStepData programStepdata, ref INodeRowData nodeRowData)
                    {
    
                        try
                        {
                            if (nodeRowData != null)
                            {
                                INodeRowData descriptionNode = null;
                                // Only top-level rows have a description row, so the lookup is
                                // skipped for child rows.
                                if (nodeRowData.ParentRowData == null)
                                {
                                    descriptionNode = ProgramPane.TreeViewControl.GetTreeNodeData(nodeRowData.ID + descriptionID, programStepdata.ID);
                                }
                                foreach (INodeData nodeData in nodeRowData.Items)
                                {
                                    if (nodeData.ColumnName == colProgramStep)
                                    {
                                        UpdateProgramStepDetail(nodeData, programStepdata, descriptionNode, nodeRowData);
                                        // The name cell also receives the customization image and
                                        // tooltip.
                                        CustomizeProgramStep(nodeData, nodeRowData, programStepdata);
                                    }
                                    else if (nodeData.ColumnName == colAssertions)
                                    {
                                        // Unlike the initial build in AddAssertionColumn, the
                                        // assertion text is written as is, without trimming
                                        // trailing semicolons.
                                        nodeData.Data = programStepdata.Assertion;
                                    }
                                    else if (nodeData.ColumnName == colProgramStepSelected)
                                    {
                                        nodeData.Data = programStepdata.IsSelected;
                                    }
                                    else if (nodeData.ColumnName == colCustomStep)
                                    {
                                        CustomizeProgramStep(nodeData, nodeRowData, programStepdata);
                                    }
                                    else if (nodeData.ColumnName == colStatusIcon)
                                    {
                                        // A step that has become not applicable gets the icon, and
                                        // its row is hidden when only applicable steps are shown.
                                        // A step that is applicable again has the icon cleared and
                                        // the row shown. An applicable step with no icon is left
                                        // alone.
                                        if (programStepdata.IsApplicable == false)
                                        {
                                            nodeData.ImageData = ResourceHelper.GetImage("NotApplicable").ScaleKC(this.ProgramPane.ScaleFactor);
                                            if (this.bDisplayOnlyApplicableSteps)
                                            {
                                                ProgramPane.TreeViewControl.HideNode(nodeRowData, false);
                                            }
                                        }

                                        else if (nodeData.ImageData != null)
                                        {
                                            nodeData.ImageData = null;
                                            nodeData.Data = null;
                                            if (this.bDisplayOnlyApplicableSteps)
                                            {
                                                ProgramPane.TreeViewControl.HideNode(nodeRowData, true);
                                            }
                                        }
                                        
                                    }
                                }
                                SetNodeCustomization(nodeRowData, programStepdata);
                            }
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }


#endregion
        
        #endregion
    
            /// <summary>
            /// The common exception path: the exception is traced and execution continues.
            /// </summary>
            private void HandleException(Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}

            #region Add/Remove

        /// <summary>
        /// Adds a main row, and for top-level steps also a description row beneath it. When a
        /// parent ID is given but that row is not in the tree, nothing is added, so children of a
        /// skipped parent are skipped too.
        /// </summary>
        private void AddProgramStep(IProgramStepData programData, string parentId, string nextProgramStepId)
        {
            try
            {
                if (!string.IsNullOrEmpty(parentId) && ProgramPane.TreeViewControl.GetTreeNodeData(parentId) == null)
                    return;

                INodeRowData nodeRowData = CreateProgramStepData(programData, true);

                INodeRowData descriptionNode = null;
                // A top-level step, with a null or blank parent ID, gets a description row.
                if (parentId == null || parentId.Trim() == string.Empty)
                {
                    descriptionNode = CreateProgramStepData(programData, false);
                }
                
                // The parent link is set on the row data before insertion. Later code walks
                // ParentRowData to reach ancestors.
                if (parentId != null && parentId != string.Empty)
                    nodeRowData.ParentRowData = ProgramPane.TreeViewControl.GetTreeNodeData(parentId);

                // The row is inserted under parentId, positioned by the sibling ID received from
                // RefreshProgramStep.
                this.ProgramPane.TreeViewControl.AddChild(nodeRowData,parentId, nextProgramStepId);
                // The description row is added as a child of the main row, not as a sibling.
                if (descriptionNode != null)
                    this.ProgramPane.TreeViewControl.AddChild(descriptionNode, nodeRowData);

            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
            #endregion

            #region IDS

            /// <summary>
            /// Retrieve the Parent Program Step ID
            /// </summary>
            private string GetParentProgramStepID(INodeRowData nodeData, out INodeRowData parentNodeData)
            {
                // Returns the immediate parent row's ID and outputs that row. For a top-level row
                // it outputs the row itself and returns an empty string. For a null row it outputs
                // null.
                string parentProgramStepID = string.Empty;
                parentNodeData = null;
                try
                {
                    if (nodeData == null)
                    {
                        return string.Empty;
                    }

                    if (nodeData.ParentRowData == null)
                    { // No parent and we are at the top of the tree
                        parentNodeData = nodeData;
                        return string.Empty;
                    }

                    parentNodeData = nodeData;
                    if (nodeData.ParentRowData != null)
                    {
                        parentNodeData = nodeData.ParentRowData;
                    }
                    return parentNodeData.ID;

                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                return parentProgramStepID;
            }

            #endregion

            #region Selection
                    /// <summary>
                    /// Sets the selection cell of a row and, when bUpdateUI is true, the visible
                    /// checkbox, then the step's IsSelected. If the row already holds the requested
                    /// value, the method returns before touching the step data.
                    /// </summary>
                    private void UpdateProgramStepSelection(INodeRowData nodeRowData, IProgramStepData programStepData, bool bIsChecked, bool bUpdateUI)
                    {
                        try
                        {
                            if (nodeRowData != null)
                            {
                                var selectionData =  nodeRowData.GetRowData(colProgramStepSelected);
                                // The stored cell value is compared as a bool; an unparseable
                                // value counts as false.
                                if (selectionData != null && CommonFunctions.GetBoolSafely(selectionData.ToString(), false) == bIsChecked)
                                {
                                    return;
                                }
                                nodeRowData.SetRowData(colProgramStepSelected, bIsChecked);
                                if (bUpdateUI)
                                {
                                    ProgramPane.TreeViewControl.CheckNode(colProgramStepSelected, nodeRowData, bIsChecked);
                                }
                            }
                            // The step data is updated even without a row, which is how data-only
                            // updates of children work.
                            if (programStepData != null)
                            {

                                programStepData.IsSelected = bIsChecked;
                            }
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex);
                        }
                    }

            #region Data/Controls Updation

                /// <summary>
                /// Finds the parent step in one of two ways. With bUpdateTree true it uses the
                /// tree: a top-level row yields its own step and row, and any other row yields its
                /// immediate parent. With bUpdateTree false it searches the active list by ID and
                /// leaves the parent row null.
                /// </summary>
                private void GetParentProgramStepData(IProgramStepData programData, INodeRowData programNodeData, out IProgramStepData parentProgramData, out INodeRowData parentProgramNodeRowData, bool bUpdateTree)
                {
                    parentProgramData = null;
                    parentProgramNodeRowData = null;

                    try
                    {
                        if (bUpdateTree)
                        {
                            if (programNodeData != null && programNodeData.ParentRowData == null)
                            { // Inside this, it is top node. So we found it 
                                parentProgramData = programData;
                                parentProgramNodeRowData = programNodeData;
                            }
                            else
                            {
                                string parentProgramStepID = GetParentProgramStepID(programNodeData, out parentProgramNodeRowData);
                                parentProgramData = activeProgramLists[parentProgramStepID];
                            }
                        }
                        else 
                        {
                            if (programData != null)
                                parentProgramData = this.activeProgramLists.GetParentProgramStepData(programData.ID, activeProgramLists);
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }

                // Call tree node and Sata list Updation
                private void SetChildProgramStepsData(IProgramStepData programData, INodeRowData nodeRowData, bool bIsChecked, bool bUpdateTree)
                {
                    // Carries a selection change through the hierarchy, then recomputes the
                    // parent's tri-state box. Checking selects every descendant and, when the
                    // parent found is unselected, every ancestor up to the top. Unchecking sets
                    // the descendants to this step's current IsSelected value.
                    try 
                    { 
                        IProgramStepData parentProgramData = null;
                        INodeRowData parentProgramNodeRowData = null;
                        bool bIsChildCheckedUpdated = true;

                        if (programData == null || nodeRowData == null)
                            return;
                        // Get the parent programStepData if available
                        GetParentProgramStepData(programData, nodeRowData, out parentProgramData, out parentProgramNodeRowData, bUpdateTree);
                        // The descendants are always updated in data. Their rows are updated only
                        // when bUpdateTree is true.
                        if (bIsChecked)
                        {
                            UpdateProgramStepSelection(programData.ChildProgramSteps, bIsChecked, bUpdateTree, false);
                            if (parentProgramData != null && parentProgramData.IsSelected == false)
                            {
                                // The walk starts at the immediate parent row and climbs
                                // ParentRowData until the top. For a row three levels deep, its
                                // parent and grandparent are both selected.
                                parentProgramNodeRowData = nodeRowData.ParentRowData;
                                while (bIsChildCheckedUpdated == true)
                                {
                                    IProgramStepData parentParentProgramData = activeProgramLists[parentProgramNodeRowData.ID];
                                    UpdateProgramStepSelection(parentProgramNodeRowData, parentParentProgramData, bIsChecked, bUpdateTree);
                                    if (parentProgramNodeRowData.ParentRowData == null)
                                        bIsChildCheckedUpdated = false;
                                    else
                                        parentProgramNodeRowData = parentProgramNodeRowData.ParentRowData;
                                }
                            }
                        }
                        else
                        {
                            // The callers have just set this step's IsSelected to the unchecked
                            // value, so the descendants get that value; their rows are always
                            // updated here.
                            if (programData.ChildProgramSteps != null && programData.ChildProgramSteps.Count > 0)
                            {
                                UpdateProgramStepSelection(programData.ChildProgramSteps, programData.IsSelected, true, false);
                            }
                        }
                        // The parent found above is redrawn last, after children and ancestors
                        // have changed. For a top-level row, that parent is the row itself.
                        UpdateCheckedStatus(parentProgramData, parentProgramNodeRowData);
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }

                /// <summary>
                /// Redraws a row's checkbox from the step data. An unselected step is Unchecked. A
                /// selected step is Indeterminate if any descendant at any depth is unselected, and
                /// Checked otherwise. A null step or row does nothing.
                /// </summary>
                private void UpdateCheckedStatus(IProgramStepData parentProgramData, INodeRowData parentNodeData)
                {
                    try
                    {
                        bool bIsSelected = false;
                        if (parentProgramData == null || parentNodeData == null)
                            return;

                        bIsSelected = parentProgramData.IsSelected;
                        if (bIsSelected == true)
                        {
                            if (this.IsAnyChildProgramStepSelectionPending(parentProgramData.ChildProgramSteps))
                            {
                                ProgramPane.TreeViewControl.CheckNode(colProgramStepSelected, parentNodeData, CheckState.Indeterminate);
                            }
                            else
                            {
                                ProgramPane.TreeViewControl.CheckNode(colProgramStepSelected, parentNodeData, bIsSelected == true ? CheckState.Checked : CheckState.Unchecked);
                            }
                        }
                        else
                        {
                            ProgramPane.TreeViewControl.CheckNode(colProgramStepSelected, parentNodeData, bIsSelected == true ? CheckState.Checked : CheckState.Unchecked);
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }
            
                // Only for Program Step Pane

                private void UpdateCheckedStatusForParent(IProgramStepData programStepData, INodeRowData nodeData)
                {
                    // Finds the step's parent through the tree and redraws its tri-state box. For
                    // a top-level step it redraws the step's own box.
                    try
                    {
                        IProgramStepData parentProgramData = null;
                        INodeRowData parentProgramNodeRowData = null;

                        // Get the Parent Program Data only if group
                        GetParentProgramStepData(programStepData, nodeData, out parentProgramData, out parentProgramNodeRowData, true);
                        UpdateCheckedStatus(parentProgramData, parentProgramNodeRowData);
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }

            #endregion

        #region Programmatic Check
            /// <summary>
            /// Sets every step in the list, and all their descendants, to the given value. Rows are
            /// looked up only when bUpdateUI is true; otherwise only the data changes. bIsResetFlag
            /// is only passed down the recursion.
            /// </summary>
            private void UpdateProgramStepSelection(BaseProgramStepDataList programStepList, bool bIsChecked, bool bUpdateUI, bool bIsResetFlag)
            {
                INodeRowData nodeRowData = null;
                try
                {	
                    if (programStepList != null && programStepList.Count > 0)
                    {
                        foreach (IProgramStepData childProgramData in programStepList)
                        {
                            if (bUpdateUI)
                            {
                                nodeRowData = ProgramPane.TreeViewControl.GetTreeNodeData(childProgramData.ID);
                            }
                            
                            UpdateProgramStepSelection(nodeRowData, childProgramData, bIsChecked, bUpdateUI);
                            if (childProgramData.ChildProgramSteps != null && childProgramData.ChildProgramSteps.Count > 0)
                            {
                                UpdateProgramStepSelection(childProgramData.ChildProgramSteps, bIsChecked, bUpdateUI, bIsResetFlag);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            /// <summary>
            /// Function to check whether any child program Step is available in the list and 
            /// greater than the checking value passed to the function
            /// </summary>
            /// <param name="programList"></param>
            /// <returns></returns>
            private bool IsAnyChildProgramStepSelected(BaseProgramStepDataList programList, bool bCheckValve)
            {
                try
                {
                    if (programList != null && programList.Count > 0)
                    {
                        foreach (IProgramStepData programData in programList)
                        {
                            if (programData.IsSelected == bCheckValve)
                            {
                                return true;
                            }

                            if (programData.ChildProgramSteps != null && programData.ChildProgramSteps.Count > 0 && IsAnyChildProgramStepSelected(programData.ChildProgramSteps, bCheckValve) == bCheckValve)
                            {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                return false;
            }

            /// <summary>
            /// Returns true when any step in the list or below it is unselected. An empty or null
            /// list returns false.
            /// </summary>
            private bool IsAnyChildProgramStepSelectionPending(BaseProgramStepDataList programList)
            {
                try
                {
                    if (programList != null && programList.Count > 0)
                    {
                        foreach (IProgramStepData programData in programList)
                        {
                            if (programData.IsSelected == false)
                            {
                                return true;
                            }

                            if (programData.ChildProgramSteps != null && programData.ChildProgramSteps.Count > 0 && this.IsAnyChildProgramStepSelectionPending(programData.ChildProgramSteps))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                return false;
            }

            /// <summary>
            /// Combines the checkbox states of the tree's step nodes into one header state. Any
            /// Indeterminate node, or a mix of checked and unchecked, gives Indeterminate. All
            /// checked gives Checked. All unchecked, no nodes, or an exception gives Unchecked. The
            /// scan returns early once the result is certain.
            /// </summary>
            private CheckState GetNodeCheckedStatus()
            {
                try
                {
                    bool anyVisbleCheckedNode = false;
                    bool anyVisbleUnCheckedNode = false;

                    List<INodeRowData> programStepList = ProgramPane.TreeViewControl.GetProgramStepNodes();
                    if (programStepList != null && programStepList.Count > 0)
                    {
                        foreach (INodeRowData nodeData in programStepList)
                        {

                            if (nodeData.NodeCheckedState == CheckState.Checked)
                            {
                                anyVisbleCheckedNode = true;
                            }
                            else if (nodeData.NodeCheckedState == CheckState.Unchecked)
                            {
                                anyVisbleUnCheckedNode = true;
                            }
                            else if (nodeData.NodeCheckedState == CheckState.Indeterminate)
                            {
                                return CheckState.Indeterminate;
                            }

                            if ((anyVisbleCheckedNode == true) && (anyVisbleUnCheckedNode == true))
                            {
                                return CheckState.Indeterminate;
                            }
                        }

                        if (anyVisbleCheckedNode == true && anyVisbleUnCheckedNode == false)
                        {
                            return CheckState.Checked;
                        }
                        else if (anyVisbleUnCheckedNode == true && anyVisbleCheckedNode == false)
                        {

                            return CheckState.Unchecked;
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                return CheckState.Unchecked;
            }
        #endregion
            #endregion

        #region Customization

            /// <summary>
            /// Sets the customization image and tooltip of a program step.
            /// </summary>
            /// <param name="nodeData"></param>
            /// <param name="nodeRowData"></param>
            /// <param name="programStepData"></param>
            private void CustomizeProgramStep(INodeData nodeData, INodeRowData nodeRowData, IProgramStepData programStepData)
            {
                // Picks the custom-column image and tooltip from the step's flags. Steps not from
                // CSL that are modified or custom get the faded library image when converted,
                // otherwise the custom image. CSL steps get the edit or plain library image
                // depending on IsStepModified. All other steps have the image cleared.
                try
                {
                    if (programStepData != null)
                    {
                        Bitmap image = null;
                        // For a step that is not from CSL and is modified or custom, the method
                        // returns after this block, so the clearing branch below is not reached.
                        if (!programStepData.IsPSFromCSL)
                        {

                            if (programStepData.IsStepModified == true || programStepData.IsCustomStep == true)
                            {
                                if (programStepData.IsConvertedStep == true)
                                {
                                    image = (Bitmap)ResourceHelper.GetImage("new_compliance_library_fade").ScaleKC(this.ProgramPane.ScaleFactor);
                                            nodeData.ImageData = image;
                                            nodeRowData.SetRowData(colCustomStep, image);
                                }
                                else
                                {
                                    image = (Bitmap)ResourceHelper.GetImage("Custom").ScaleKC(this.ProgramPane.ScaleFactor);

                                    nodeData.ImageData = image;
                                    nodeRowData.SetRowData(colCustomStep, image);
                                    // The tooltip names a custom step first; a modified,
                                    // non-custom step gets the customized-step text.
                                    if (programStepData.IsCustomStep == true)
                                    {
                                        nodeData.ToolTipText = ResourceHelper.GetString("CustomStep_ToolTipText");
                                    }
                                    else if (programStepData.IsStepModified == true)
                                    {
                                        nodeData.ToolTipText = ResourceHelper.GetString("CustomizedStep_ToolTipText");
                                    }
                                }
                                return;
                            }
                        }
                        // CSL steps keep whatever tooltip they already had; only their image is
                        // set here.
                        if (programStepData.IsPSFromCSL == true)
                        {
                            if (programStepData.IsStepModified == true)
                            {
                                image = (Bitmap)ResourceHelper.GetImage("new_compliance_library_edit").ScaleKC(this.ProgramPane.ScaleFactor);
                                nodeData.ImageData = image;
                                        nodeRowData.SetRowData(colCustomStep, image);
                            }
                            else
                            {
                                image = (Bitmap)ResourceHelper.GetImage("new_compliance_library").ScaleKC(this.ProgramPane.ScaleFactor);
                                nodeData.ImageData = image;
                                        nodeRowData.SetRowData(colCustomStep, image);
                            }
                        }
                        else
                        {
                            // In this branch the tooltip is cleared when IsCustomStep or
                            // IsStepModified is not true.
                            nodeData.ImageData = null;
                            nodeRowData.SetRowData(colCustomStep, null);
                            if (programStepData.IsCustomStep == false)
                            {
                                nodeData.ToolTipText = null;
                            }
                            else if (programStepData.IsStepModified == false)
                            {
                                nodeData.ToolTipText = null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            /// <summary>
            /// Puts the not-applicable icon in the status cell and stores it in the row data under
            /// the status icon key.
            /// </summary>
            private void NotApplicableProgramStep(INodeData nodeData, INodeRowData nodeRowData, IProgramStepData programStepData)
            {
                try
                {
                    nodeData.ImageData = ResourceHelper.GetImage("NotApplicable").ScaleKC(this.ProgramPane.ScaleFactor);
                    nodeRowData.SetRowData(colStatusIcon, ResourceHelper.GetImage("NotApplicable").ScaleKC(this.ProgramPane.ScaleFactor));
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            /// <summary>
            /// Puts the TMA icon in the cell and stores it in the row data under the status icon
            /// column key.
            /// </summary>
            private void TMAProgramStep(INodeData nodeData, INodeRowData nodeRowData, IProgramStepData programStepData)
            {
                try
                {
                    nodeData.ImageData = ResourceHelper.GetImage("TMA1616").ScaleKC(this.ProgramPane.ScaleFactor);
                    // The TMA text becomes the tooltip unless IsStringEqual matches it to "TMA".
                    if (!programStepData.TMA.IsStringEqual("TMA"))
                    {
                        nodeData.ToolTipText = programStepData.TMA;
                    }
                    nodeRowData.SetRowData(colStatusIcon, ResourceHelper.GetImage("TMA1616").ScaleKC(this.ProgramPane.ScaleFactor));
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            /// <summary>
            /// A custom step never counts as modified. Otherwise a step counts when it or any
            /// descendant has IsStepModified set. If ChildProgramSteps is null, the loop throws,
            /// the exception is traced and the result is false.
            /// </summary>
            private bool IsProgramStepModified(IProgramStepData programData)
            {
                try
                {
                    if (programData.IsCustomStep == true)
                        return false;

                    if (programData.IsStepModified == true)
                        return true;

                    foreach (IProgramStepData childprogramData in programData.ChildProgramSteps)
                    {
                        if (IsProgramStepModified(childprogramData))
                            return true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        #endregion            
    }
}
