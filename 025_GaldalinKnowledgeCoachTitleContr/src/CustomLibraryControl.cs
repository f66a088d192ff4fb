/*
 * Shows the custom program steps for one program and a set of compliance requirements as a
 * checkable tree, and writes the chosen steps back into a workpaper as XML. SetContext stores the
 * pane and starts loading: the step list for the title and the prior-year step IDs are fetched
 * first, then selecting the first program runs LoadComplianceName, LoadDatatoView and AddNodes,
 * which build the tree. m_CheckedList, keyed by node ID, holds each step's check state; the check
 * handlers push changes down to children and up to ancestors and refresh the header's tri-state
 * image. m_UserUpdates holds the steps already in the workpaper; it sets the initial checks and
 * decides which untouched steps are kept when the selection is serialized.
 */
using DevComponents.DotNetBar;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.ContentLibrary;

using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class CustomLibraryControl : UserControl, ICustomPSLPaneHelper
    {
        /// <summary>
        /// Supplies the TitleID, BinderID and WorkpaperInstanceID used for every load and save; it
        /// is null until SetContext runs.
        /// </summary>
        private IInfoToCustomPSLPane m_customPSLPane;
        /// <summary>
        /// The full step list for the title, not filtered by program or compliance. Both the tree
        /// queries and the save walk this whole list.
        /// </summary>
        private DataList m_CustomPSLList;

        /// <summary>
        /// Key of the checkbox column that records whether a step is selected. Row data, header
        /// clicks and m_CheckedList all use this key.
        /// </summary>
        private string colProgramStepSelected = "ProgramStepSelections";
        /// <summary>
        /// Serves as the key of the name column and also as the header text of the selection
        /// column.
        /// </summary>
        private string colProgramStep = "Program Step";
        private string colCompliance = "Compliance Requirement";
        /// <summary>
        /// The OMB Update and User Update columns are read-only indicators; the check handlers and
        /// the editability callback ignore them.
        /// </summary>
        private string colOMB = "OMB Update";
        private string colUser = "User Update";        
        /// <summary>
        /// Suffix added to a step's ID to form the ID of its description row, so that the two rows
        /// never share an ID in the tree. For example, step "A1" gets the description row
        /// "A1csdescription".
        /// </summary>
        private string descriptionID = "csdescription";
        /// <summary>
        /// Descriptions longer than this many characters are cut off before display.
        /// </summary>
        private int maxDescriptionSize = 30000;

        /// <summary>
        /// Trimmed, upper-cased IDs of the custom steps in the prior-year title. It stays null when
        /// the workpaper has no prior title ID, and then no step is flagged as an OMB update.
        /// </summary>
        private List<string> m_PriorYearCustomPSIDs;
       
        /// <summary>
        /// Steps already stored in the workpaper, keyed by their trimmed, upper-cased reference
        /// tag. It is rebuilt on each LoadDatatoView.
        /// </summary>
        private Dictionary<string, CSLUserUpdates> m_UserUpdates;
        /// <summary>
        /// Check choices made in this session, keyed by the raw node ID, which equals the step's
        /// Name. A key that is absent is treated differently from one set to false: AddToXML falls
        /// back to workpaper membership only when the key is absent.
        /// </summary>
        private Dictionary<string, bool> m_CheckedList;        
        private string selectedProgram = null;
        /// <summary>
        /// Compliance names currently selected in the dropdown. LoadDatatoView uses it to filter
        /// the steps.
        /// </summary>
        private List<string> selectedComp = null;

        /// <summary>
        /// A deferred LINQ query. It reads selectedProgram and selectedComp each time it is
        /// enumerated, so later header clicks and check propagation see the filter as it is at that
        /// moment.
        /// </summary>
        private IEnumerable<BaseData> currentDataView;
        /// <summary>
        /// Maps each node ID shown in the tree, at every level, to its BaseData. Handlers use it to
        /// go from a clicked row back to its child data.
        /// </summary>
        private Dictionary<string, BaseData> currentView;
        /// <summary>
        /// The tree is built in code rather than in the designer, and it is docked into PanFill.
        /// </summary>
        private TreeListViewControl compTreeListViewControl = null;
        public CustomLibraryControl()
        {
            // InitializeComponent must run first, because InitializeTreeViewComponent adds the
            // tree to PanFill and subscribes to treeListDropdown1, and both are created by the
            // designer. No data is loaded until SetContext is called.
            InitializeComponent();
            InitializeTreeViewComponent();
            m_UserUpdates = new Dictionary<string, CSLUserUpdates>();            
            m_CheckedList = new Dictionary<string, bool>();
            currentView = new Dictionary<string, BaseData>();
        }       

        /// <summary>
        /// Entry point from the host. The pane must be set before InitData, because every fetch
        /// reads its IDs. Failures are traced, not thrown.
        /// </summary>
        public void SetContext(IInfoToCustomPSLPane customPSLPane)
        {
            try
            {
                // Make sure custom PSL pane is updated with the current client info.
                this.m_customPSLPane = customPSLPane;

                InitData();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);              
            }
        }       

        #region Init Methods

        /// <summary>
        /// Builds the columns before the steps, because the rows are added against those column
        /// names. After InitProgramSteps has filled the tree, the tree is collapsed.
        /// </summary>
        private void InitData()
        {
            try
            {                
                PopulateColumns();
                InitProgramSteps();
                compTreeListViewControl.CollapseAll();
                this.picImage.Image = ResourceHelper.GetImage("ps_help") as Image;
                this.picRefresh.Image = ResourceHelper.GetImage("refresh_Lib") as Image;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);                
            }
        }

        /// <summary>       
        /// Initialize the tree view control
        /// </summary>
        void InitializeTreeViewComponent()
        {
            try
            {
                // Creates the tree and wires its callbacks: check changes, header clicks, the
                // licence check, per-column editability, and the compliance dropdown's close
                // event.
                this.compTreeListViewControl = new TreeListViewControl();

                this.PanFill.Controls.Add(this.compTreeListViewControl);

                this.compTreeListViewControl.Dock = DockStyle.Fill;
                this.compTreeListViewControl.Name = "compTreeListViewControl";
                this.compTreeListViewControl.TabIndex = 0;

                this.PanFill.RightToLeft = RightToLeft.No;

                //// Attach events.
                this.compTreeListViewControl.OnNodeCheckedChanged += TreeViewControl_OnNodeCheckedChanged;
                this.compTreeListViewControl.OnColumnClicked += treeListViewControl1_OnColumnClicked;
                this.compTreeListViewControl.OnCheckLicence += TreeViewControl_OnCheckLicence;
                this.compTreeListViewControl.OnCheckColumnEditable += compTreeListViewControl_OnCheckColumnEditable;
                this.treeListDropdown1.onEditClosed += treeListDropdown1_onEditClosed;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);             
            }
        }       

        #endregion

        #region Tree events
        /// <summary>
        /// Tells the tree which columns the user may edit. The OMB Update and User Update columns
        /// return false; every other column, and any error path, returns true.
        /// </summary>
        bool compTreeListViewControl_OnCheckColumnEditable(string columnName)
        {
            try
            {
                if (this.colUser == columnName || this.colOMB == columnName)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Always allows a check change, whatever the requested state.
        /// </summary>
        private bool TreeViewControl_OnCheckLicence(CheckState checkState)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Handles a click on the selection column's header and treats it as select-all or
        /// clear-all. If the current aggregate state is Unchecked, every step is checked; if it is
        /// Checked or Indeterminate, every step is cleared. Unlike most handlers here, it rethrows
        /// after tracing.
        /// </summary>
        private void treeListViewControl1_OnColumnClicked(INodeColumn columnData)
        {
            try
            {
                bool nodeState = false;
                if ((columnData.Name == this.colProgramStepSelected) && columnData.HeaderImageRequired)
                {
                    CheckState programStepState = GetNodeCheckedStatus();
                    if (programStepState == CheckState.Indeterminate)
                    {
                        columnData.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked") as Image;                       
                        nodeState = false;
                    }
                    else if (programStepState == CheckState.Checked)
                    {
                        columnData.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked") as Image;
                        nodeState = false;
                    }
                    else if (programStepState == CheckState.Unchecked)
                    {
                        columnData.HeaderImage = ResourceHelper.GetImage("ExtendedChecked") as Image;
                        nodeState = true;
                    }

                    // Applies the new state to every step in the current filtered view, at every
                    // depth, and records each one in m_CheckedList.
                    this.HandleChildNodes(this.currentDataView, nodeState);
                }

                // Recomputes the header image from the nodes' actual states, which replaces the
                // image set just above.
                UpdateColumnCheckedState();                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Sets the selection on every step in basedata and on all of its descendants, both in the
        /// row data and in the tree's checkbox. Each item and its direct children are handled in
        /// the loop, and the recursion starts from the grandchildren, so every level is visited
        /// once. Nodes are looked up by Name, which AddNodes uses as the node ID.
        /// </summary>
        void HandleChildNodes(IEnumerable<BaseData> basedata, bool bIsSelected)
        {
            try
            {
                INodeRowData nodeData = null;
                foreach (var data in basedata)
                {
                    nodeData = this.compTreeListViewControl.GetTreeNodeData(data.Name);
                    nodeData.SetRowData(this.colProgramStepSelected, bIsSelected);
                    this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, nodeData, bIsSelected);
                    this.UpdateChecklist(data.Name, bIsSelected);
                    foreach (BaseData item in data.ChildDatas)
                    {
                        nodeData = this.compTreeListViewControl.GetTreeNodeData(item.Name);
                        nodeData.SetRowData(this.colProgramStepSelected, bIsSelected);
                        this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, nodeData, bIsSelected);
                        this.UpdateChecklist(item.Name, bIsSelected);
                        if (item.ChildDatas != null)
                        {
                            this.HandleChildNodes(item.ChildDatas, bIsSelected);                            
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
        /// Handles a checkbox change on a step row. It records the new state, pushes it to the
        /// step's children and, when checking, to its ancestors, then refreshes the parent's
        /// tri-state and the header image.
        /// </summary>
        void TreeViewControl_OnNodeCheckedChanged(CheckState checkState, INodeRowData nodeData, string columnName)
        {
            try
            {
                // If the columns are the column digit check boxes then don't do any thing.
                if ((columnName == this.colOMB) ||
                    (columnName == this.colUser))
                {
                    return;
                }

                bool bChecked = (checkState == CheckState.Checked);

                if (nodeData == null)
                {
                    return;
                }

                // An empty column name means the row's own checkbox was hit. In that case the
                // state comes from the row data rather than from checkState.
                if (columnName == string.Empty)
                {
                    // Hit on the checkbox
                    bChecked = nodeData.GetRowData(this.colProgramStepSelected).ToString().GetBoolSafely(false);
                }

                // Recording the state first matters: SetChildProgramStepsData reads m_CheckedList
                // for this node and its parent and relies on the new value already being there.
                this.UpdateProgramStepSelection(nodeData, bChecked, false);

                // Set the child programs included flag and update the UI if necessary.
                SetChildProgramStepsData(this.currentDataView, nodeData, bChecked, true);

                this.UpdateCheckedStatusForParent(nodeData);

                this.UpdateColumnCheckedState();                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);              
            }
        }
        /// <summary>
        /// Sets the selection column's header image to checked, tri-state or unchecked, following
        /// the aggregate that GetNodeCheckedStatus computes.
        /// </summary>
        void UpdateColumnCheckedState()
        {
            try
            {
                // Update the Column Images based on the checked status
                var colProgramSteps = this.compTreeListViewControl.GetTreeViewColumnData(this.colProgramStepSelected);
                CheckState progStepState = GetNodeCheckedStatus();
                if (progStepState == CheckState.Checked)
                {
                    colProgramSteps.HeaderImage = ResourceHelper.GetImage("ExtendedChecked") as Image;
                }
                else if (progStepState == CheckState.Indeterminate)
                {
                    colProgramSteps.HeaderImage = ResourceHelper.GetImage("ExtendedTriState") as Image;
                }
                else if (progStepState == CheckState.Unchecked)
                {
                    colProgramSteps.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked") as Image;
                }

                this.compTreeListViewControl.ChangeHeaderImage(colProgramSteps);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Combines the states of the tree's program-step nodes. Any Indeterminate node, or a mix
        /// of Checked and Unchecked nodes, returns Indeterminate at once. If every node is Checked
        /// the result is Checked; if every node is Unchecked it is Unchecked. A null or empty node
        /// list, or an error, gives Unchecked. For example, the states [Checked, Unchecked] set
        /// both flags on the second node and return Indeterminate.
        /// </summary>
        CheckState GetNodeCheckedStatus()
        {
            try
            {
                bool bHasUnchecked = false;
                bool bHasChecked = false;

                var progStepNodes = this.compTreeListViewControl.GetProgramStepNodes();
                if (progStepNodes != null && progStepNodes.Count > 0)
                {
                    foreach (INodeRowData nodeRowData in progStepNodes)
                    {
                        if (nodeRowData.NodeCheckedState == CheckState.Checked)
                        {
                            bHasChecked = true;
                        }
                        else if (nodeRowData.NodeCheckedState == CheckState.Unchecked)
                        {
                            bHasUnchecked = true;
                        }
                        else if (nodeRowData.NodeCheckedState == CheckState.Indeterminate)
                        {
                            return CheckState.Indeterminate;
                        }

                        if (bHasChecked && bHasUnchecked)
                        {
                            return CheckState.Indeterminate;
                        }
                    }

                    if (bHasChecked && !bHasUnchecked)
                    {
                        return CheckState.Checked;
                    }
                    else if (bHasUnchecked && !bHasChecked)
                    {
                        return CheckState.Unchecked;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return CheckState.Unchecked;
        }
        /// <summary>
        /// Records the node's state in m_CheckedList even when nothing else changes. It then
        /// updates the row data and, if bUpdateUI is set, the checkbox, but only when the stored
        /// value differs from bIsChecked. A null node is ignored.
        /// </summary>
        void UpdateProgramStepSelection(INodeRowData nodeRowData, bool bIsChecked, bool bUpdateUI)
        {
            try
            {                
                if (nodeRowData != null)
                {
                    this.UpdateChecklist(nodeRowData.ID, bIsChecked);
                    var rowdata = nodeRowData.GetRowData(this.colProgramStepSelected);

                    if (rowdata != null)  // Check if already set to selected
                    {
                        if (rowdata.ToString().GetBoolSafely(false) == bIsChecked)
                        {
                            return; // No selection change return if no change required.
                        }
                    }

                    nodeRowData.SetRowData(this.colProgramStepSelected, bIsChecked);

                    if (bUpdateUI)
                    {
                        // Update the checkbox
                        this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, nodeRowData, bIsChecked);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Propagates a check change. When checking, every descendant of the clicked step is
        /// checked. If the step is a child whose parent is not yet checked, each ancestor is
        /// checked in turn up to the root. When unchecking, the descendants take the state now
        /// recorded for the clicked step, which is false. The immediate parent or root is then
        /// re-evaluated for the tri-state.
        /// </summary>
        void SetChildProgramStepsData(IEnumerable<BaseData> programData, INodeRowData nodeRowData, bool bIsChecked, bool bUpdateTree)
        {
            try
            {
                BaseData parentProgramData = null;
                INodeRowData parentProgramNodeRowData = null;
                bool bRecurse = true;
                bool bChecked = false;
                BaseData childProgramData = null;

                if (programData == null || nodeRowData == null)
                {
                    return;
                }

                // Node IDs equal BaseData names, so currentView gives the clicked step's data. A
                // node without a parent row is its own root.
                this.currentView.TryGetValue(nodeRowData.ID, out childProgramData);
                // Based on the node click the parent and the child program information is extracted from the dictionary
                // programInfo is a dictionary from the key to the programdata.
                if (nodeRowData != null && nodeRowData.ParentRowData == null)
                {
                    parentProgramData = childProgramData;
                    parentProgramNodeRowData = nodeRowData;
                }
                else // A child node has been clicked on.
                {
                    parentProgramNodeRowData = nodeRowData.ParentRowData;
                    this.currentView.TryGetValue(parentProgramNodeRowData.ID, out parentProgramData);
                }

                if (bIsChecked)
                {
                    this.UpdateProgramStepSelection(childProgramData.ChildDatas, bIsChecked, bUpdateTree, false);
                    // For a root node this lookup finds true, because the caller has already
                    // recorded it, so the upward walk is skipped. For a child node it reads the
                    // parent's recorded state.
                    this.m_CheckedList.TryGetValue(parentProgramNodeRowData.ID, out bChecked);

                    // If the parent program is found and the parent program is not already checked then set the child status for parent upwards.
                    if (parentProgramData != null && !bChecked)
                    {
                        parentProgramNodeRowData = nodeRowData.ParentRowData;
                        // Walks up ParentRowData links and checks each ancestor until a node with
                        // no parent is reached.
                        while (bRecurse)
                        {
                            this.UpdateProgramStepSelection(parentProgramNodeRowData, bIsChecked, bUpdateTree);
                            if (parentProgramNodeRowData.ParentRowData == null)
                            {
                                bRecurse = false;
                            }
                            else
                            {
                                parentProgramNodeRowData = parentProgramNodeRowData.ParentRowData;
                            }
                        }
                    }
                }
                else
                {
                    if (childProgramData.ChildDatas != null && childProgramData.ChildDatas.Count > 0)
                    {
                        bool bIncludeProgramData;
                        // Reads back the value the caller just stored for this step, so the
                        // children follow the new unchecked state.
                        m_CheckedList.TryGetValue(childProgramData.Name, out bIncludeProgramData);
                        this.UpdateProgramStepSelection(childProgramData.ChildDatas, bIncludeProgramData, true, false);
                    }
                }

                this.UpdateCheckedStatus(parentProgramData, parentProgramNodeRowData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Applies a state to each step in the list and, recursively, to its descendants. Nodes are
        /// looked up only when bUpdateUI is true; otherwise nodeRowData stays null and the per-node
        /// overload does nothing for those items. bIsResetFlag is passed down but not read.
        /// </summary>
        void UpdateProgramStepSelection(IEnumerable<BaseData> programStepList, bool bIsChecked, bool bUpdateUI, bool bIsResetFlag)
        {
            INodeRowData nodeRowData = null;
            try
            {
                if (programStepList != null && programStepList.Count() > 0)
                {
                    foreach (var item in programStepList)
                    {
                        if (bUpdateUI)
                        {
                            nodeRowData = this.compTreeListViewControl.GetTreeNodeData(item.Name);
                        }

                        this.UpdateProgramStepSelection(nodeRowData, bIsChecked, bUpdateUI);

                        if (item.ChildDatas != null && item.ChildDatas.Count > 0)
                        {                          
                            this.UpdateProgramStepSelection(item.ChildDatas, bIsChecked, bUpdateUI, bIsResetFlag);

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
        /// Returns the node and its data as the parent only when bUpdateTree is set and the node is
        /// a root; in every other case both outputs are null.
        /// </summary>
        void GetParentProgramStepData(BaseData programData, INodeRowData programNodeData, out BaseData parentProgramData, out INodeRowData parentProgramNodeRowData, bool bUpdateTree)
        {
            parentProgramData = null;
            parentProgramNodeRowData = null;

            try
            {
                if (bUpdateTree)
                {
                    if (programNodeData != null && programNodeData.ParentRowData == null)
                    {
                        parentProgramData = programData;
                        parentProgramNodeRowData = programNodeData;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);              
            }
        }
        /// <summary>
        /// Finds the node's root (when the node itself is a root) or its immediate parent, and
        /// refreshes only that node's checkbox tri-state.
        /// </summary>
        void UpdateCheckedStatusForParent(INodeRowData nodeData)
        {
            try
            {
                BaseData parentProgramData = null;
                INodeRowData nodeParent = null;
                BaseData curProgram = null;
                currentView.TryGetValue(nodeData.ID, out curProgram);

                if (nodeData != null && nodeData.ParentRowData == null)
                {
                    parentProgramData = curProgram;
                    nodeParent = nodeData;
                }
                else
                {
                    nodeParent = nodeData.ParentRowData;
                    currentView.TryGetValue(nodeParent.ID, out parentProgramData);
                }
                this.UpdateCheckedStatus(parentProgramData, nodeParent);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Sets a parent's checkbox from m_CheckedList. An unrecorded or false parent shows
        /// Unchecked. A true parent shows Indeterminate if any descendant is not recorded as true,
        /// and Checked otherwise. Null inputs leave the tree unchanged.
        /// </summary>
        void UpdateCheckedStatus(BaseData parentProgramData, INodeRowData parentNodeData)
        {
            try
            {
                bool bIncludeInThisRun = false;  
                if (parentProgramData == null || parentNodeData == null)
                {
                    return;
                }

                this.m_CheckedList.TryGetValue(parentNodeData.ID, out bIncludeInThisRun);

                if (bIncludeInThisRun)
                {
                    if (IsAnyChildProgramStepSelectionPending(parentProgramData.ChildDatas))
                    {
                        this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, parentNodeData,
                            CheckState.Indeterminate);
                    }
                    else
                    {
                        this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, parentNodeData,
                            bIncludeInThisRun ? CheckState.Checked : CheckState.Unchecked);
                    }
                }
                else
                {
                    this.compTreeListViewControl.CheckNode(this.colProgramStepSelected, parentNodeData,
                        bIncludeInThisRun ? CheckState.Checked : CheckState.Unchecked);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns true as soon as any step in the list or its subtree is missing from
        /// m_CheckedList or recorded as false. An empty or null list returns false. For example,
        /// children A (true) and B (absent) return true at B.
        /// </summary>
        bool IsAnyChildProgramStepSelectionPending(IEnumerable<BaseData> programList)
        {
            try
            {
                if (programList != null && programList.Count() > 0)
                {
                    foreach (var item in programList)
                    {
                        bool bIncludeInRun = false;
                        m_CheckedList.TryGetValue(item.Name, out bIncludeInRun);

                        if (!bIncludeInRun)
                        {
                            return true;
                        }

                        if (item.ChildDatas != null && item.ChildDatas.Count > 0)
                        {
                            if (IsAnyChildProgramStepSelectionPending(item.ChildDatas))
                            {
                                return true;
                            }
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

        /// <summary>
        /// Defines the five columns in order: selection checkbox, step name, compliance name, OMB
        /// Update and User Update. The selection header starts with the unchecked image. The
        /// checkbox images are set only after PopulateColumn, once the columns exist.
        /// </summary>
        void PopulateColumns()
        {
            try
            {
                List<INodeColumn> lstColData = new List<INodeColumn>();
                ProgramStepColumnSettings prgStepColSettings = new ProgramStepColumnSettings();

               // Program Steps Selections
                TreeNodeColumn colPSStepSel = new TreeNodeColumn();
                colPSStepSel.Name = this.colProgramStepSelected;
                colPSStepSel.IsVisible = true;
                colPSStepSel.HeaderName = this.colProgramStep;
                colPSStepSel.IsCellCheckChange = false;
                colPSStepSel.ColumnIndex = 1;
                colPSStepSel.MinimumColumnWidth = 0;
                colPSStepSel.ControlType = ColumnType.CheckBox;
                colPSStepSel.IsEditable = true;
                colPSStepSel.HeaderImageRequired = true;                
                colPSStepSel.HeaderImage = ResourceHelper.GetImage("ExtendedUnChecked") as Image;
                lstColData.Add(colPSStepSel);
                
                // Name of the Program Steps
                TreeNodeColumn colPSName = new TreeNodeColumn();
                colPSName.Name = this.colProgramStep;
                colPSName.HeaderName = this.colProgramStep;
                colPSName.IsCellCheckChange = true;
                colPSName.IsVisible = true;
                colPSName.ColumnIndex = 1;
                colPSName.Width = 360;
                colPSName.MinimumColumnWidth = 118;
                colPSName.ControlType = ColumnType.Label;
                colPSName.IsEditable = false;
                colPSName.HeaderImageRequired = true;
                lstColData.Add(colPSName);

                //Column for Compliance Name
                TreeNodeColumn colCompName = new TreeNodeColumn();
                colCompName.Name = this.colCompliance;
                colCompName.HeaderName = this.colCompliance;
                colCompName.IsCellCheckChange = true;
                colCompName.IsVisible = true;
                colCompName.ColumnIndex = 2;
                colCompName.Width = 140;
                colCompName.MinimumColumnWidth = 118;
                colCompName.ControlType = ColumnType.Label;
                colCompName.IsEditable = false;
                colCompName.HeaderImageRequired = true;
                lstColData.Add(colCompName);

                // OMB Updates
                TreeNodeColumn colOMB = new TreeNodeColumn();
                colOMB.Name = this.colOMB;
                colOMB.HeaderName = this.colOMB;
                colOMB.IsCellCheckChange = false;
                colOMB.IsVisible = true;                
                colOMB.Width = 65;
                colOMB.MinimumColumnWidth = 20;
                colOMB.ColumnIndex = 3;
                colOMB.ControlType = ColumnType.CheckBox;
                colOMB.IsEditable = false;
                colOMB.HeaderImageRequired = false;
                lstColData.Add(colOMB);

                // User Updates
                TreeNodeColumn colUserUpdate = new TreeNodeColumn();
                colUserUpdate.Name = this.colUser;
                colUserUpdate.HeaderName = this.colUser;
                colUserUpdate.IsCellCheckChange = false;
                colUserUpdate.IsVisible = true;
                colUserUpdate.Width = 65;
                colUserUpdate.MinimumColumnWidth = 20;
                colUserUpdate.ColumnIndex = 4;
                colUserUpdate.ControlType = ColumnType.CheckBox;
                colUserUpdate.IsEditable = false;
                colUserUpdate.HeaderImageRequired = false;
                lstColData.Add(colUserUpdate);

                this.compTreeListViewControl.PopulateColumn(lstColData);

                // Setting checkbox images
                this.compTreeListViewControl.SetCheckBoxImage(ResourceHelper.GetImage("Checked") as System.Drawing.Image,
                    ResourceHelper.GetImage("UnChecked") as System.Drawing.Image,
                    ResourceHelper.GetImage("TriState") as System.Drawing.Image);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);                
            }
        }

        /// <summary>
        /// The order matters. Prior-year IDs must be loaded before LoadProgramName, because
        /// selecting the first program synchronously builds the tree, and AddNodes reads
        /// m_PriorYearCustomPSIDs to set the OMB Update flag.
        /// </summary>
        void InitProgramSteps()
        {
            try
            {
                this.m_CustomPSLList = ContentLibrary.ContentLibrary.GetCustomProgramStepList(this.m_customPSLPane.TitleID);

                LoadPriorYearRefTags();
                LoadProgramName();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Looks up the workpaper's prior title ID and loads that title's custom step IDs. If there
        /// is no prior title, the field is left as it was, which is null on the first load.
        /// </summary>
        void LoadPriorYearRefTags()
        {
            try
            {
                BinderInfo bindInfo = new BinderInfo(this.m_customPSLPane.BinderID);
                Guid workpaperInstanceID = new Guid(this.m_customPSLPane.WorkpaperInstanceID);
                // First get the prior year titleid for a given workpaper
                var data = DataStorage.GetWorkpaperInfo(bindInfo, workpaperInstanceID);

                if (data != null && !string.IsNullOrEmpty(data.OldTitleID))
                {
                    this.m_PriorYearCustomPSIDs = ContentLibrary.ContentLibrary.GetCustomProgramStepIDs(data.OldTitleID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);                
            }
        }
        /// <summary>
        /// Reloads the steps already stored in the workpaper. The returned XML is parsed before the
        /// dictionary is cleared, so a parse failure leaves the previous entries in place.
        /// </summary>
        void GetAllCustomProgramStepFromWorkpaper()
        {
            try
            {
                // Get all Program Steps from the Workpaper               
                string result = ClientServices.GetAllCustomProgramSteps(this.m_customPSLPane.BinderID, this.m_customPSLPane.WorkpaperInstanceID);

                XElement workpaperPrograms = XElement.Parse(result);

                // Clear to get the latest updates for the current workpaper
                m_UserUpdates.Clear();

                if (workpaperPrograms != null)
                {
                    IEnumerable<XElement> pss = workpaperPrograms.Elements("ps");
                    GetAllCustomProgramStepFromWorkpaper(pss);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Walks the ps elements recursively, nested children included, and adds one entry per
        /// trimmed, upper-cased id; the first occurrence wins. The name and description overrides
        /// are read only when userupdate parses as true. An element that lacks id or userupdate
        /// throws, which is traced and ends the walk of that sibling list.
        /// </summary>
        void GetAllCustomProgramStepFromWorkpaper(IEnumerable<XElement> pss)
        {
            try
            {
                string psReftag = string.Empty;
                bool bIsUserUpdate = false;
                string psName = string.Empty;
                string psDescription = string.Empty;

                // Populate the collection directly, there's no parent child in this drop down list.
                foreach (XElement childProgram in pss)
                {
                    psReftag = childProgram.Attribute("id").Value;
                    bIsUserUpdate = childProgram.Attribute("userupdate").Value.GetBoolSafely(false);
                    psName = string.Empty; psDescription = string.Empty;

                    if (bIsUserUpdate)
                    {
                        psName = childProgram.Attribute("psname") != null ? childProgram.Attribute("psname").Value : string.Empty;
                        psDescription = childProgram.Attribute("psdescription") != null ? childProgram.Attribute("psdescription").Value : string.Empty;
                    }

                    // There are situations where the same guidance may appear multiple times in the same workpaper xml.
                    if (!m_UserUpdates.ContainsKey(psReftag.Trim().ToUpper()))
                    {
                        // Add program step reference to the current list
                        CSLUserUpdates updatePSDetails = new CSLUserUpdates();
                        updatePSDetails.ID = psReftag;
                        updatePSDetails.UserUpdate = bIsUserUpdate;
                        updatePSDetails.ModifiedPSName = psName;
                        updatePSDetails.ModifiedPSDescription = psDescription;
                         
                        m_UserUpdates.Add(psReftag.Trim().ToUpper(), updatePSDetails);
                    }

                    var subChildProgram = childProgram.Elements("ps");
                    GetAllCustomProgramStepFromWorkpaper(subChildProgram);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Builds one step row with five cells, in the same order as the columns, and attaches it
        /// under programParentData. When bIncludeAllCustomization is false, the row gets the
        /// description suffix on its ID and is display-only. Its initial checkbox comes from
        /// m_CheckedList, which is false when no entry exists. It returns null if building fails.
        /// </summary>
        private ProgramStepTreeData CreateProgramStepData(string psReftag, string psName, string psDescription,
                                                     string psCompliance, bool isUserUpdate, bool isOMBUpdate,
                                                     INodeRowData programParentData, bool bIncludeAllCustomization)
        {
            try
            {
                bool bChecked;
                ProgramStepTreeData nodeRowData = new ProgramStepTreeData();
                if (bIncludeAllCustomization)
                {
                    nodeRowData.ID = psReftag;
                }
                else
                {
                    nodeRowData.ID = psReftag + this.descriptionID;
                }
                nodeRowData.IsSelectable = bIncludeAllCustomization;
                nodeRowData.DisplayTextOnly = !bIncludeAllCustomization;
                this.m_CheckedList.TryGetValue(psReftag, out bChecked);

                nodeRowData.Items = new List<INodeData>();

                // Program Steps Selections
                ProgramStepNodeColumnData psSelcol = new ProgramStepNodeColumnData();
                psSelcol.Data = bChecked;
                psSelcol.ColumnName = this.colProgramStepSelected;
                psSelcol.NodeStyle = new NodeStyle();                
                nodeRowData.Items.Add(psSelcol);

                // Program Step
                ProgramStepNodeColumnData psNamecol = new ProgramStepNodeColumnData();
                psNamecol.Data = psName;
                psNamecol.ColumnName = this.colProgramStep; 
                psNamecol.NodeStyle = new NodeStyle();
                psNamecol.NodeStyle.BackColor = Color.White;
                psNamecol.NodeStyle.TextColor = Color.Black;
                nodeRowData.Items.Add(psNamecol);

                // Compliance Names
                ProgramStepNodeColumnData pscompliancecol = new ProgramStepNodeColumnData();
                pscompliancecol.Data = psCompliance;
                pscompliancecol.ColumnName = this.colCompliance;
                pscompliancecol.NodeStyle = new NodeStyle();
                pscompliancecol.NodeStyle.BackColor = Color.White;
                pscompliancecol.NodeStyle.TextColor = Color.Black;
                nodeRowData.Items.Add(pscompliancecol);
                
                // OMB update
                ProgramStepNodeColumnData psOMBcol = new ProgramStepNodeColumnData();
                psOMBcol.Data = isOMBUpdate;
                psOMBcol.ColumnName = this.colOMB;
                psOMBcol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psOMBcol);

                // User update
                ProgramStepNodeColumnData psUserUpdatecol = new ProgramStepNodeColumnData();
                psUserUpdatecol.Data = isUserUpdate;
                psUserUpdatecol.ColumnName = this.colUser;
                psUserUpdatecol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psUserUpdatecol);

                nodeRowData.ParentRowData = programParentData;
                nodeRowData.NodeStyle = new NodeStyle();

                this.compTreeListViewControl.AddChild(nodeRowData, programParentData);

                return nodeRowData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Builds the read-only row shown under a root step. The description goes in the name
        /// column, truncated, and the other cells are empty or false. Its suffixed ID keeps it
        /// apart from the step's own node.
        /// </summary>
        private void CreateDescriptionData(string psReftag, string psDescription, INodeRowData programParentData)
        {
            try
            {
                ProgramStepTreeData nodeRowData = new ProgramStepTreeData();
                nodeRowData.ID = psReftag + this.descriptionID;
                nodeRowData.IsSelectable = false;
                nodeRowData.DisplayTextOnly = true;
                
                nodeRowData.Items = new List<INodeData>();

                // Program Steps Selections
                ProgramStepNodeColumnData psSelcol = new ProgramStepNodeColumnData();
                psSelcol.Data = false;
                psSelcol.ColumnName = this.colProgramStepSelected;
                psSelcol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psSelcol);

                // Description

                ProgramStepNodeColumnData psNamecol = new ProgramStepNodeColumnData();
                psNamecol.Data = this.CreateMaxLengthDescription(psDescription, this.maxDescriptionSize);
                psNamecol.ColumnName = this.colProgramStep;
                psNamecol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psNamecol);

                // Compliance column
                ProgramStepNodeColumnData pscompliancecol = new ProgramStepNodeColumnData();
                pscompliancecol.Data = string.Empty;
                pscompliancecol.ColumnName = this.colCompliance;
                pscompliancecol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(pscompliancecol);

                // OMB update
                ProgramStepNodeColumnData psOMBcol = new ProgramStepNodeColumnData();
                psOMBcol.Data = false;
                psOMBcol.ColumnName = this.colOMB;
                psOMBcol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psOMBcol);

                // User update
                ProgramStepNodeColumnData psUserUpdatecol = new ProgramStepNodeColumnData();
                psUserUpdatecol.Data = false;
                psUserUpdatecol.ColumnName = this.colUser;
                psUserUpdatecol.NodeStyle = new NodeStyle();
                nodeRowData.Items.Add(psUserUpdatecol);

                nodeRowData.ParentRowData = programParentData;
                nodeRowData.NodeStyle = new NodeStyle();

                this.compTreeListViewControl.AddChild(nodeRowData, programParentData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Truncates to maxLength characters and appends "...". For example, a 30005-character text
        /// becomes the first 30000 characters plus "...", 30003 in all. Null, empty, or text at or
        /// under the limit is returned unchanged.
        /// </summary>
        private string CreateMaxLengthDescription(string description, int maxLength)
        {
            try
            {
                if (!string.IsNullOrEmpty(description) &&
                    description.Length > maxLength)
                {
                    description = description.Substring(0, maxLength) + "...";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return description;
        }
        /// <summary>
        /// Adds the steps to the tree recursively. Each node's ID is the item's Name; its displayed
        /// text is the "Name" value, or the description when that value is empty. The compliance
        /// name is shown only for items with no parentreftag. Each root also gets a description
        /// row. Steps found in the workpaper are checked.
        /// </summary>
        void AddNodes(IEnumerable<BaseData> allSteps, INodeRowData programParentData)
        {
            try
            {
                if (allSteps == null)
                {
                    return;
                }
                string psReftag = string.Empty, psDescription = string.Empty;
                string psName = string.Empty, psCompliance = string.Empty;
                bool psExists = false, isUserUpdate = false, isOMBUpdate = false;
                CSLUserUpdates updatePSDetails = null;
                

                foreach (var item in allSteps)
                {
                    psCompliance = string.Empty;
                    psReftag = item.GetValue("Name");
                    psName = item.Name;
                    psDescription = item.GetValue("Description");
                    psExists = false;
                    isUserUpdate = false;
                    isOMBUpdate = false;
                    
                    int childcount = item.ChildDatas.Count;

                    if (string.IsNullOrEmpty(item.GetValue("parentreftag")))
                    {
                        psCompliance = item.GetValue("COMPLIANCENAME");
                    }

                    // Set corresponding user updates column flags
                    updatePSDetails = null;
                    psExists = false;
                    // A step counts as present in the workpaper when its trimmed, upper-cased Name
                    // is in m_UserUpdates. The User Update flag comes from that stored entry.
                    if (m_UserUpdates.TryGetValue(psName.Trim().ToUpper(), out updatePSDetails))
                    {
                        psExists = true;
                        isUserUpdate = updatePSDetails.UserUpdate;
                    }
                    // A step is flagged as an OMB update when a prior-year list exists and does
                    // not contain its trimmed, upper-cased Name. For example, a Name of " ps1 " is
                    // compared as "PS1", and List.Contains is case-sensitive.
                    isOMBUpdate = m_PriorYearCustomPSIDs != null && !m_PriorYearCustomPSIDs.Contains(psName.Trim().ToUpper());

                    if (string.IsNullOrEmpty(psReftag))
                    {
                        psReftag = psDescription;
                    }

                    // Dictionary.Add throws on a Name it already holds. The exception is traced
                    // and the remaining siblings at that level are skipped, so currentView must be
                    // cleared before each rebuild.
                    this.currentView.Add(psName, item);
                    // The arguments are passed in the order (ID, display text): item.Name becomes
                    // the node ID that the other handlers look up.
                    ProgramStepTreeData nodeRowData = this.CreateProgramStepData(psName, psReftag, psDescription, psCompliance,
                                                                 isUserUpdate, isOMBUpdate, programParentData, true);

                    if (programParentData == null)
                    {
                        this.CreateDescriptionData(psName, psDescription, nodeRowData);
                    }

                    // If the programstep is found then check the corresponding node
                    if (psExists)
                    {
                        this.compTreeListViewControl.SelectandCheckNode(psName);
                    }

                    if (childcount > 0)
                    {
                        this.AddNodes(item.ChildDatas, nodeRowData);
                    }                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
        /// <summary>
        /// Exposes this control as the pane's UI.
        /// </summary>
        public Control UI
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Serializes the selection over the whole step list, not just the filtered view, under a
        /// "pss" root element, and sends it to the workpaper.
        /// </summary>
        private void btnUpdateWorkPaper_Click(object sender, EventArgs e)
        {
            try
            {
                // SerializeData and Embed data             

                XElement parentXPath = new XElement("pss");
                this.AddToXML(parentXPath, this.m_CustomPSLList);
            
                ClientServices.InsertAllCustomProgramSteps(this.m_customPSLPane.BinderID, this.m_customPSLPane.WorkpaperInstanceID,
                    parentXPath.ToString());
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Decides per step whether to serialize it. A step with an entry in m_CheckedList is
        /// included only if that entry is true. A step without an entry is included if it is
        /// already in the workpaper. An excluded step drops its whole subtree. For example, A
        /// checked is kept, its child B recorded false is dropped, and its child C with no entry
        /// but present in the workpaper is kept.
        /// </summary>
        private void AddToXML(XElement parentNode, DataList dataList)
        {
            try
            {
                foreach (BaseData childdata in dataList)
                {
                    XElement ps = null;
                    bool bInclude = false;
                    // m_CheckedList is keyed by the raw row ID; m_UserUpdates is keyed by the
                    // trimmed, upper-cased Name.
                    string refTag = childdata.Name.Trim().ToUpper();

                    if (this.m_CheckedList.TryGetValue(childdata.Name, out bInclude))
                    {                                           
                            if (bInclude)
                            {
                                ps = childdata.Serialize();
                            }                        
                    }
                    else
                    {
                        if (m_UserUpdates.ContainsKey(refTag))
                        {                            
                                ps = childdata.Serialize();
                        }
                    }

                    // Include current program step and child program step details.
                    if (ps != null)
                    {
                        // Children are added inside the parent element, which keeps the hierarchy
                        // in the XML.
                        this.AddToXML(ps, childdata.ChildDatas);
                        parentNode.Add(ps);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Fills the program combo with one entry per distinct program. Because the combo is
        /// Sorted, index 0 is the first name in sort order. Setting SelectedIndex moves it from -1
        /// after Clear, so SelectedIndexChanged fires and loads the compliances and the tree.
        /// </summary>
        private void LoadProgramName()
        {
            try
            {               
                this.cmbProgram.Items.Clear();
                // Populate the Programs
                var programsAvailable = this.m_CustomPSLList.Distinct<BaseData>(new ProgramNameEqualityComparer());               
                foreach (var item in programsAvailable)
                {
                    this.cmbProgram.Items.Add(item.GetValue("ProgramName"));
                }

                this.selectedProgram = null;//no program name reselected during refresh
                // Always select the first element in the Program Name.
                if (this.cmbProgram.Items.Count > 0)
                {
                    this.cmbProgram.SetHorizontalExtent();
                    this.selectedProgram = this.cmbProgram.Items[0].ToString();
                    this.cmbProgram.SelectedIndex = 0;
                }              
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Lists the distinct compliance names for the program, binds them to the dropdown and
        /// checks all of them, so the initial view shows every compliance. It then rebuilds the
        /// tree.
        /// </summary>
        private void LoadComplianceName(string programName)
        {
            try
            {
                this.selectedComp = null;
                // Fetch Compliance Name for Selected Program Name.
                var complianceAvailable = from pred in this.m_CustomPSLList
                                          where pred.GetValue("PROGRAMNAME").IsStringEqual(programName)
                                          select pred;
                var auditproceduredistinct = complianceAvailable.Distinct<BaseData>(new ComplainceNameEqualityComparer());
                List<string> lstauditprocedure = new List<string>();
                foreach (var item in auditproceduredistinct)
                {
                    lstauditprocedure.Add(item.GetValue("COMPLIANCENAME"));
                }

                treeListDropdown1.Clear();
                treeListDropdown1.DataSource = lstauditprocedure;
                treeListDropdown1.DataBind();
                treeListDropdown1.CheckAll();
                treeListDropdown1.SetEditValueText();
                this.selectedComp = lstauditprocedure;
                this.LoadDatatoView();
            }            
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Rebuilds the tree from scratch: it refreshes the workpaper steps first so that AddNodes
        /// sees current membership, clears the nodes and currentView, and adds the filtered steps
        /// between BeginUpdate and EndUpdate. The expand and collapse buttons are reset to their
        /// collapsed state.
        /// </summary>
        void LoadDatatoView()
        {
            try
            {
                // Load custom PS details from workpaper
                this.GetAllCustomProgramStepFromWorkpaper();

                // Fetch Program Steps for Selected Compliance Name.
                this.currentDataView = from pred in this.m_CustomPSLList
                                       where pred.GetValue("PROGRAMNAME").IsStringEqual(this.selectedProgram) &&
                                       this.selectedComp.Contains(pred.GetValue("COMPLIANCENAME"))
                                       select pred;

                this.compTreeListViewControl.SelectedNodes.Clear();
                this.compTreeListViewControl.Nodes.Clear();

                this.compTreeListViewControl.BeginUpdate();
                this.currentView.Clear();
                this.AddNodes(this.currentDataView, null);
                this.compTreeListViewControl.EndUpdate();

                this.btnExpandAll.Enabled = true;
                this.btnCollapse.Enabled = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Switching programs clears every check choice. Steps of any program the user leaves
        /// therefore fall back to workpaper membership when saved.
        /// </summary>
        private void cmbProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            { 
                if (this.cmbProgram.SelectedItem == null)
                {
                    return;
                }
                
                this.selectedProgram = this.cmbProgram.SelectedItem.ToString();
                this.m_CheckedList.Clear();
                this.LoadComplianceName(this.selectedProgram);
                this.compTreeListViewControl.CollapseAll();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Reloads only when the compliance selection changed. A null selected list keeps the
        /// previous filter. Check choices are kept across filter changes.
        /// </summary>
        private void treeListDropdown1_onEditClosed(bool hasChanged)
        {
            if (hasChanged)
            {
                if(this.treeListDropdown1.GetSelectedList() != null)
                {
                    this.selectedComp = this.treeListDropdown1.GetSelectedList();
                }                

                this.LoadDatatoView();
            }
        }
        /// <summary>
        /// Adds or overwrites the entry for this ID. Keys compare with the default case-sensitive
        /// string comparer, unlike m_UserUpdates.
        /// </summary>
        private void UpdateChecklist(string refTag, bool checkState)
        {
            try
            {
                if (!m_CheckedList.ContainsKey(refTag))
                {
                    m_CheckedList.Add(refTag, checkState);
                }
                else
                {
                    m_CheckedList[refTag] = checkState;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Exactly one of the expand and collapse buttons is enabled at a time, matching the tree's
        /// current state.
        /// </summary>
        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.compTreeListViewControl.ExpandAll();      

                this.btnExpandAll.Enabled = false;
                this.btnCollapse.Enabled = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            try
            {
                this.compTreeListViewControl.CollapseAll();
                this.btnExpandAll.Enabled = true;
                this.btnCollapse.Enabled = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reloads the view and keeps the current check choices.
        /// </summary>
        private void btnRefreshWorkpaper_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadDatatoView();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the full selected program name as a tooltip.
        /// </summary>
        private void cmbProgram_MouseHover(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.SetToolTip(this.cmbProgram, this.selectedProgram);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// After clearing, the checks come only from workpaper membership, through
        /// SelectandCheckNode in AddNodes.
        /// </summary>
        private void picRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Load the same data back after wiping off any checks.
                m_CheckedList.Clear();
                this.LoadDatatoView();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Behaves like picRefresh_Click.
        /// </summary>
        private void label5_Click(object sender, EventArgs e)
        {
            try
            {
                // Load the same data back after wiping off any checks.
                m_CheckedList.Clear();
                this.LoadDatatoView();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void picRefresh_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTip2.SetToolTip(picRefresh, "Refresh User Update Column");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
       
    }
}
