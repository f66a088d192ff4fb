/*
 * A modal dialog that shows the audit areas of one binder and work paper in a tree. It lets the
 * user append custom areas, rename or delete customized ones, and reorder entries, then commits
 * everything on OK. Load fetches the list into m_AuditAreaDataList, and PopulateControls turns
 * each item into a node whose Tag is the item and whose Name is its Key. Every later edit changes
 * that in-memory list and its Index values, and deletions collect in a second list; neither
 * reaches the service until OK passes both lists to ClientServices.AppendAuditArea. The caller
 * must set the identifier properties before showing the form, because Load and OK both read them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevComponents.AdvTree;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonLibrary.Tracing;
using DevComponents.DotNetBar.Rendering;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class ListItemUI : Form
    {
        #region Private member variables ....
        /// <summary>
        /// Working copy of the audit areas; it stays null until ListItemUI_Load assigns it, and it
        /// is mutated in place by add, rename, delete and move.
        /// </summary>
        private AuditAreaDataList m_AuditAreaDataList;
        /// <summary>
        /// Customized items the user confirmed for deletion, sent to the service together with the
        /// working list when OK is clicked.
        /// </summary>
        private AuditAreaDataList m_DeleteAuditAreaDataList = new AuditAreaDataList();
        /// <summary>
        /// Mode switch read by PopulateControls: false clears the tree and rebuilds it, true
        /// appends nodes and selects the last one. Each caller sets it just before the call.
        /// </summary>
        private bool isAppendCustomAuditArea;
        #endregion

        #region Public properties ...
        /// <summary>
        /// BinderID and TitleId are also handed to AddItemUI; the other identifiers are only used
        /// by the service calls in Load and OK.
        /// </summary>
        public string BinderID { get; set; }
        public string WorkPaperInstanceID { get; set; }
        public string TableID { get; set; }
        public string RowID { get; set; }
        public string CellID { get; set; }
        public string TitleId { get; set; }
        #endregion

        #region Constructor...
        /// <summary>
        /// Builds the controls and localizes their texts. If the global DotNetBar renderer is an
        /// Office2007Renderer, it also restyles the tree selection highlight and applies the Office
        /// 2007 color table to this form. Any exception is logged, so the form is still created.
        /// </summary>
        public ListItemUI()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, since it overwrites texts on controls that only
                // exist after that call.
                SetControlText();

                Office2007Renderer renderer = DevComponents.DotNetBar.Rendering.GlobalManager.Renderer as Office2007Renderer;

                if (renderer != null)
                {
                    Office2007ColorTable colorTable = renderer.ColorTable;
                    // Both gradient stops use the same color, which gives a flat fill.
                    colorTable.AdvTree.Selection.HighlightCells.Fill = new DevComponents.WinForms.Drawing.GradientFill(System.Drawing.Color.FromArgb(208, 217, 232), System.Drawing.Color.FromArgb(208, 217, 232));
                    colorTable.AdvTree.Selection.HighlightCells.Border = new DevComponents.WinForms.Drawing.SolidBorder(System.Drawing.Color.LightBlue);
                    colorTable.AdvTree.Selection.HighlightCells.InnerBorder = new DevComponents.WinForms.Drawing.SolidBorder(System.Drawing.Color.LightBlue);
                    DevComponents.DotNetBar.RibbonPredefinedColorSchemes.ApplyOffice2007ColorTable(this);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region SetControlText
        /// <summary>
        /// Replaces the designer texts with resource strings. "..." is appended to Add and Delete
        /// because both open a further dialog or confirmation, and both column headers share one
        /// caption.
        /// </summary>
        private void SetControlText()
        {
            this.btnAdd.Text = ResourceHelper.GetString("Cntl_Add_Text") + "...";
            this.btnReName.Text = ResourceHelper.GetString("Cntl_Rename_Text");
            this.btnDelete.Text = ResourceHelper.GetString("Cntl_Delete_Text") + "...";
            this.btnMoveUp.Text = ResourceHelper.GetString("Cntl_MoveUp_Text");
            this.btnMoveDown.Text = ResourceHelper.GetString("Cntl_Movedown_Text");
            this.btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            this.btnOk.Text = ResourceHelper.GetString("Cntl_OK");
            this.lblText.Text = ResourceHelper.GetString("Cntl_Available_AA_Text");
            this.columnHeader1.Text = ResourceHelper.GetString("Cntl_Column_Text");
            this.columnHeader2.Text = ResourceHelper.GetString("Cntl_Column_Text");
            this.Text = ResourceHelper.GetString("Cntl_AA_Text");
        }
        #endregion

        #region Button Clicks ...
        /// <summary>
        /// Opens AddItemUI modally. New items come back through the OnItemAdded callback while the
        /// dialog is open, not through its result, and name checks go through
        /// listItem_ValidateDuplicate. Afterwards focus returns to the tree.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddItemUI addItemUI = new AddItemUI(BinderID, TitleId);
                addItemUI.OnItemAdded += addItemUI_OnItemAdded;
                // listItem_ValidateDuplicate has two overloads; the delegate type of the event
                // decides which one binds here and in btnReName_Click.
                addItemUI.OnItemValidateDuplicate += listItem_ValidateDuplicate;
                addItemUI.BringToFront();
                if (addItemUI.ShowDialog() == DialogResult.OK)
                {
                    addItemUI.Close();
                }
                lstAuditAreas.Select();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Validate duplicate
        private bool listItem_ValidateDuplicate(string listitemName, AuditAreaData oldAuditAreaData)
        {
            try
            {
                if (oldAuditAreaData != null && oldAuditAreaData.Name.Trim().ToUpper().Equals(listitemName.Trim().ToUpper()))
                {
                    return true;
                }
                else
                {
                    foreach (AuditAreaData dataItem in m_AuditAreaDataList)
                    {
                        if (dataItem.Name.Trim().ToUpper() == listitemName.Trim().ToUpper())
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        //Validate duplicate
        bool listItem_ValidateDuplicate(string listitemName)
        {
            try
            {
                foreach (AuditAreaData dataItem in m_AuditAreaDataList)
                {
                    if (dataItem.Name.Trim().ToUpper() == listitemName.Trim().ToUpper())
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        //Append Audit Area...
        void addItemUI_OnItemAdded(AuditAreaDataList auditAreaDataList)
        {
            try
            {
                if (auditAreaDataList != null && auditAreaDataList.Count > 0)
                {
                    foreach (AuditAreaData auditAreaData in auditAreaDataList)
                    {
                        auditAreaData.IsCustomized = true;

                        auditAreaData.Index = m_AuditAreaDataList.Count;

                        m_AuditAreaDataList.Add(auditAreaData);
                    }
                    if (auditAreaDataList != null
                        && auditAreaDataList.Count > 0)
                    {
                        // Append mode makes PopulateControls add only the new nodes instead of
                        // rebuilding the whole tree.
                        isAppendCustomAuditArea = true;

                        PopulateControls(auditAreaDataList);

                        // Selects the node whose Tag is this same object, here the last item just
                        // added.
                        SelectAuditArea(auditAreaDataList[auditAreaDataList.Count - 1] as AuditAreaData);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only customized items open RenameItemUI; for other items nothing happens. A change is
        /// detected on the dialog's AuditAreaData.Name, while the new text is taken from its
        /// AuditAreaName. The node text is updated, and so is the first list entry whose name
        /// equals the old one exactly, case included. An item flagged IsUsed then shows a notice
        /// that its associations carry the new name.
        /// </summary>
        private void btnReName_Click(object sender, EventArgs e)
        {
            try
            {
                String oldAuditAreaName = String.Empty;
                if (lstAuditAreas.SelectedNode != null)
                {

                    RenameItemUI renameItemUI = new RenameItemUI();
                    renameItemUI.OnItemRename += listItem_ValidateDuplicate;
                    AuditAreaData isUsedAuditAreaData = lstAuditAreas.SelectedNode.Tag as AuditAreaData;
                    if (isUsedAuditAreaData != null && isUsedAuditAreaData.IsCustomized)
                    {
                        oldAuditAreaName = isUsedAuditAreaData.Name;
                        renameItemUI.AuditAreaName = isUsedAuditAreaData.Name;
                        renameItemUI.AuditAreaData = isUsedAuditAreaData;
                        renameItemUI.BringToFront();
                        if (renameItemUI.ShowDialog() == DialogResult.OK)
                        {
                            if (oldAuditAreaName != renameItemUI.AuditAreaData.Name)
                            {
                                lstAuditAreas.SelectedNode.Text = renameItemUI.AuditAreaName;
                                if (m_AuditAreaDataList != null && m_AuditAreaDataList.Count > 0)
                                {
                                    foreach (AuditAreaData auditAreaData in m_AuditAreaDataList)
                                    {
                                        if (auditAreaData.Name.Equals(oldAuditAreaName))
                                        {
                                            auditAreaData.Name = renameItemUI.AuditAreaName;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (isUsedAuditAreaData.IsUsed)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_AssociationNameChanged"), ResourceHelper.GetString("Msg_ErrorCaption"));
                            }
                        }
                    }
                    else if (isUsedAuditAreaData != null && isUsedAuditAreaData.IsCustomized && isUsedAuditAreaData.IsUsed)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_Rename_UsedCustomAuditProgram"), ResourceHelper.GetString("Msg_ErrorCaption"));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the selected item only if it is customized and not used, after a Yes/No
        /// confirmation. A used customized item gets a message that includes its name, and a
        /// non-customized item is ignored.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                AuditAreaData deleteIsUsedAuditAreaData = lstAuditAreas.SelectedNode.Tag as AuditAreaData;
                if (deleteIsUsedAuditAreaData != null)
                {
                    if (deleteIsUsedAuditAreaData.IsCustomized && !deleteIsUsedAuditAreaData.IsUsed)
                    {
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_Delete_CustomAuditAreaData"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            if (m_DeleteAuditAreaDataList == null)
                            {
                                m_DeleteAuditAreaDataList = new AuditAreaDataList();
                            }
                            // Recorded before removal so OK can tell the service which items to
                            // drop.
                            m_DeleteAuditAreaDataList.Add(deleteIsUsedAuditAreaData);

                            // Read from the Tag before removal; later items are shifted relative
                            // to this position.
                            int selectedIndex = ((AuditAreaData)lstAuditAreas.SelectedNode.Tag).Index;

                            //Delete Custom Area...
                            m_AuditAreaDataList.Remove(lstAuditAreas.SelectedNode.Tag as AuditAreaData);

                            // Keeps Index values contiguous: removing Index 2 from 0..4 turns 3
                            // and 4 into 2 and 3.
                            foreach (AuditAreaData auditAreaData in m_AuditAreaDataList)
                            {
                                if (auditAreaData.Index > (selectedIndex))
                                {
                                    auditAreaData.Index = auditAreaData.Index - 1;
                                }
                            }

                            // A rebuild rather than an append, so the removed node disappears from
                            // the tree.
                            isAppendCustomAuditArea = false;

                            PopulateControls(m_AuditAreaDataList);
                        }
                    }
                    else if (deleteIsUsedAuditAreaData.IsCustomized && deleteIsUsedAuditAreaData.IsUsed)
                    {
                        MessageBox.Show(String.Format(ResourceHelper.GetString("Msg_Delete_UsedCustomAuditProgram"), deleteIsUsedAuditAreaData.Name), ResourceHelper.GetString("Msg_ErrorCaption"));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Moves an item up by swapping the contents of the selected node and its previous node,
        /// not by moving nodes. prevAuditAreaData holds the selected node's own data.
        /// ChangeAuditAreaIndex runs first because it finds items by the nodes' current Names,
        /// which the swap then overwrites. Moving the selection to the previous node keeps the same
        /// item selected.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstAuditAreas.SelectedNode != null)
                {
                    AuditAreaData prevAuditAreaData = null;
                    if (lstAuditAreas.SelectedNode.PrevNode != null)
                    {
                        prevAuditAreaData = lstAuditAreas.SelectedNode.Tag as AuditAreaData;

                        ChangeAuditAreaIndex(true);

                        lstAuditAreas.SelectedNode.Text = lstAuditAreas.SelectedNode.PrevNode.Text;
                        lstAuditAreas.SelectedNode.Name = ((AuditAreaData)lstAuditAreas.SelectedNode.PrevNode.Tag).Key;
                        lstAuditAreas.SelectedNode.Tag = (AuditAreaData)lstAuditAreas.SelectedNode.PrevNode.Tag;
                        // The icon belongs to the node rather than the data, so both nodes need it
                        // refreshed after their Tags trade places.
                        SetCustomizedIcon(lstAuditAreas.SelectedNode);

                        lstAuditAreas.SelectedNode.PrevNode.Text = prevAuditAreaData.Name;
                        lstAuditAreas.SelectedNode.PrevNode.Name = prevAuditAreaData.Key;
                        lstAuditAreas.SelectedNode.PrevNode.Tag = prevAuditAreaData;
                        SetCustomizedIcon(lstAuditAreas.SelectedNode.PrevNode);

                        lstAuditAreas.SelectedNode = lstAuditAreas.SelectedNode.PrevNode;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click using NextVisibleNode; nextAuditAreaData holds the selected
        /// node's own data, saved before it is overwritten.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstAuditAreas.SelectedNode != null)
                {
                    AuditAreaData nextAuditAreaData = null;

                    if (lstAuditAreas.SelectedNode.NextVisibleNode != null)
                    {
                        nextAuditAreaData = lstAuditAreas.SelectedNode.Tag as AuditAreaData;
                        ChangeAuditAreaIndex(false);

                        lstAuditAreas.SelectedNode.Text = lstAuditAreas.SelectedNode.NextVisibleNode.Text;
                        lstAuditAreas.SelectedNode.Name = ((AuditAreaData)lstAuditAreas.SelectedNode.NextVisibleNode.Tag).Key;
                        lstAuditAreas.SelectedNode.Tag = (AuditAreaData)lstAuditAreas.SelectedNode.NextVisibleNode.Tag;
                        SetCustomizedIcon(lstAuditAreas.SelectedNode);
                        lstAuditAreas.SelectedNode.NextVisibleNode.Text = nextAuditAreaData.Name;
                        lstAuditAreas.SelectedNode.NextVisibleNode.Name = nextAuditAreaData.Key;
                        lstAuditAreas.SelectedNode.NextVisibleNode.Tag = nextAuditAreaData;
                        SetCustomizedIcon(lstAuditAreas.SelectedNode.NextVisibleNode);
                        lstAuditAreas.SelectedNode = lstAuditAreas.SelectedNode.NextVisibleNode;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the custom image on a node whose item is customized and clears it otherwise. The
        /// node is looked up by its Index in the top-level Nodes collection. Exceptions are
        /// rethrown to the move handlers, which log them.
        /// </summary>
        private void SetCustomizedIcon(Node listItem)
        {
            try
            {
                if (((AuditAreaData)lstAuditAreas.Nodes[listItem.Index].Tag).IsCustomized)
                {
                    lstAuditAreas.Nodes[listItem.Index].Cells[0].Images.Image = ResourceHelper.GetImage("Custom");
                    lstAuditAreas.Nodes[listItem.Index].Cells[0].ImageAlignment = DevComponents.AdvTree.eCellPartAlignment.NearCenter;
                }
                else
                {
                    lstAuditAreas.Nodes[listItem.Index].Cells[0].Images.Image = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Swaps the Index values of the selected item and its neighbour, finding both by node Name
        /// equal to item Key. A value of -1 means "not read": moving down leaves prevSelectedIndex
        /// at -1, so the selected item takes nextSelectedIndex. Example: selected Index 3 moving up
        /// past Index 2 sets the selected item to 2 and the previous one to 3.
        /// </summary>
        private void ChangeAuditAreaIndex(bool isMoveUp)
        {
            try
            {
                int selectedIndex = ((AuditAreaData)lstAuditAreas.SelectedNode.Tag).Index;
                int prevSelectedIndex = -1;
                int nextSelectedIndex = -1;
                if (isMoveUp)
                {
                    prevSelectedIndex = ((AuditAreaData)lstAuditAreas.SelectedNode.PrevNode.Tag).Index;
                }
                else
                {
                    nextSelectedIndex = ((AuditAreaData)lstAuditAreas.SelectedNode.NextVisibleNode.Tag).Index;
                }
                foreach (AuditAreaData auditArea in m_AuditAreaDataList)
                {
                    if (lstAuditAreas.SelectedNode.Name == auditArea.Key)
                    {
                        if (prevSelectedIndex == -1)
                        {
                            auditArea.Index = nextSelectedIndex;
                        }
                        else
                        {
                            auditArea.Index = prevSelectedIndex;
                        }
                    }
                    if (isMoveUp && lstAuditAreas.SelectedNode.PrevNode.Name == auditArea.Key)
                    {
                        auditArea.Index = selectedIndex;
                    }
                    else if (!isMoveUp && lstAuditAreas.SelectedNode.NextVisibleNode.Name == auditArea.Key)
                    {
                        auditArea.Index = selectedIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel; the handler closes the form
        /// directly.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the working list and the deletion list in one service call, using the identifier
        /// properties. A failure is logged and its message is shown to the user.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                ClientServices.AppendAuditArea(BinderID, WorkPaperInstanceID, TableID, RowID, CellID, m_AuditAreaDataList, m_DeleteAuditAreaDataList);
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Msg_ErrorCaption"));
            }
        }
        #endregion

        #region Controls events

        /// <summary>
        /// Loads the list here rather than in the constructor, so the identifier properties set
        /// after construction are available. The node select and deselect handlers are attached
        /// only after this first fill.
        /// </summary>
        private void ListItemUI_Load(object sender, EventArgs e)
        {
            try
            {
                m_AuditAreaDataList = ClientServices.GetAllAppendedAuditArea(BinderID, WorkPaperInstanceID);
                isAppendCustomAuditArea = false;
                PopulateControls(m_AuditAreaDataList);
                lstAuditAreas.AfterNodeDeselect += lstAuditAreas_AfterNodeDeselect;
                lstAuditAreas.AfterNodeSelect += lstAuditAreas_AfterNodeSelect;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// A newly selected node has the buttons re-evaluated for that node.
        /// </summary>
        private void lstAuditAreas_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            try
            {
                SetButtonStatus(false, lstAuditAreas.SelectedNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Passing true disables move, rename and delete whatever the current selection is.
        /// </summary>
        private void lstAuditAreas_AfterNodeDeselect(object sender, AdvTreeNodeEventArgs e)
        {
            try
            {
                SetButtonStatus(true, lstAuditAreas.SelectedNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Walks the top-level nodes and selects the one whose Tag is the same reference as
        /// auditAreaData. If several match, the last wins; if none match, the selection stays as it
        /// was.
        /// </summary>
        private void SelectAuditArea(AuditAreaData auditAreaData)
        {
            try
            {
                foreach (Node auditAreaNode in lstAuditAreas.Nodes)
                {
                    if (auditAreaNode != null && auditAreaNode.Tag == auditAreaData)
                    {
                        this.lstAuditAreas.SelectedNode = auditAreaNode;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates one node per item, with Name as its text, Key as its node Name and the item as
        /// its Tag; customized items get the custom image. isAppendCustomAuditArea decides whether
        /// existing nodes are cleared first and whether the last node is selected afterwards.
        /// </summary>
        private void PopulateControls(AuditAreaDataList auditAreaDataList)
        {
            try
            {
                Node node = null;
                if (auditAreaDataList != null && auditAreaDataList.Count > 0)
                {
                    if (!isAppendCustomAuditArea)
                    {
                        this.lstAuditAreas.Nodes.Clear();
                    }

                    foreach (AuditAreaData auditAreaData in auditAreaDataList)
                    {
                        node = new Node();
                        node.Text = auditAreaData.Name;
                        node.Name = auditAreaData.Key;
                        node.Tag = auditAreaData;
                        if (auditAreaData.IsCustomized)
                        {
                            node.Cells[0].Images.Image = ResourceHelper.GetImage("Custom");
                            node.Cells[0].ImageAlignment = DevComponents.AdvTree.eCellPartAlignment.NearCenter;
                        }
                        this.lstAuditAreas.Nodes.Add(node);
                    }

                    if (isAppendCustomAuditArea)
                    {
                        // Recalculates the tree layout for the new nodes before the last one is
                        // selected.
                        lstAuditAreas.RecalcLayout();
                        if (lstAuditAreas.Nodes != null && lstAuditAreas.Nodes.Count > 0)
                        {
                            lstAuditAreas.SelectedNode = lstAuditAreas.Nodes[lstAuditAreas.Nodes.Count - 1];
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
        /// Wired in the designer; a selection that becomes null is ignored here, and the deselect
        /// handler deals with it.
        /// </summary>
        private void lstAuditAreas_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (((AdvTree)sender).SelectedNode != null)
                {
                    SetButtonStatus(false, ((AdvTree)sender).SelectedNode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Either disables all four edit buttons, when asked to or when nothing is selected, or
        /// enables them for the given node. Rename and delete follow IsCustomized, and a Tag that
        /// is not AuditAreaData leaves them as they were. Move up and move down depend on whether a
        /// visible node exists before or after.
        /// </summary>
        private void SetButtonStatus(bool bDisableButtons, Node selectedNode)
        {
            try
            {
                if (bDisableButtons || selectedNode == null)
                {
                    btnMoveDown.Enabled = false;
                    btnMoveUp.Enabled = false;
                    btnReName.Enabled = false;
                    btnDelete.Enabled = false;
                }
                else
                {
                    if (selectedNode.Tag is AuditAreaData)
                    {
                        if ((selectedNode.Tag as AuditAreaData).IsCustomized)
                        {
                            btnReName.Enabled = true;
                            btnDelete.Enabled = true;

                        }
                        else
                        {
                            btnReName.Enabled = false;
                            btnDelete.Enabled = false;
                        }
                    }
                    if (selectedNode.PrevVisibleNode == null)
                    {
                        btnMoveUp.Enabled = false;
                    }
                    else
                    {
                        btnMoveUp.Enabled = true;
                    }
                    if (selectedNode.NextVisibleNode == null)
                    {
                        btnMoveDown.Enabled = false;
                    }
                    else
                    {
                        btnMoveDown.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the help topic for this dialog; a failure is logged and then rethrown.
        /// </summary>
        private void picImage_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("AUDIT_AREAS");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds m_AuditAreaDataList in Index order by collecting the items into a SortedList
        /// keyed by Index, then repopulates the tree in the current mode. Two items with the same
        /// Index make SortedList.Add throw an ArgumentException, which is rethrown.
        /// </summary>
        private void SortAuditProgramsBasedOnIndex()
        {
            try
            {
                AuditAreaDataList dataSource = new AuditAreaDataList();
                SortedList<int, AuditAreaData> sortedResult = new SortedList<int, AuditAreaData>();
                foreach (AuditAreaData auditData in m_AuditAreaDataList)
                {
                    sortedResult.Add(auditData.Index, auditData);
                }
                foreach (AuditAreaData value in sortedResult.Values)
                {
                    dataSource.Add(value);
                }
                m_AuditAreaDataList = dataSource;
                PopulateControls(m_AuditAreaDataList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
