/*
 * Wraps an AdvTree as a tree with columns, driven through ITreeViewControl by the caller's own row
 * and column objects instead of tree nodes. Each row is a Node whose Tag holds its INodeRowData.
 * Nearly every public method first finds that node with a recursive depth-first search on the row
 * ID. It then writes cells through a chain of SetNodeValue overloads, which look up the column's
 * type and cell in the list stored by PopulateColumn, so PopulateColumn has to run before rows are
 * added or updated. Mouse, check, expand and drag events from the tree are turned into the
 * control's own events, and a click on a text cell of a cycling column rotates its check state
 * while a shared flag lets the check handlers treat that code change as a user change.
 */
using DevComponents.AdvTree;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.WinForms.Drawing;
using DevComponents.DotNetBar.Rendering;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.CommonControls
{
    /// <summary>
    /// Derives from AdvTree, so the control itself is the tree returned by TreeViewControl, and all
    /// rows, columns and styles live in the base class's collections.
    /// </summary>
    public class TreeListViewControl : DevComponents.AdvTree.AdvTree, ITreeViewControl
    {

        /// <summary>
        /// Default node style, with control-text colour and near line alignment;
        /// InitializeTreeControl sets it as NodeStyle and registers it in Styles.
        /// </summary>
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        /// <summary>
        /// Tooltip provider whose table is keyed by tree Node; SetSuperToolTip adds entries and
        /// RemoveSuperToolTip removes them. It is created near the end of InitializeTreeControl,
        /// after the renderer check.
        /// </summary>
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        /// <summary>
        /// Style for selected nodes; its two background colours are equal, giving a flat fill that
        /// matches the highlight-cell fill set on the renderer.
        /// </summary>
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        /// <summary>
        /// Normal style for column headers, with padding 8 and black text.
        /// </summary>
        private DevComponents.DotNetBar.ElementStyle elementStyle3;
        /// <summary>
        /// Set true by the node click handler just before it changes a cell's CheckState from code,
        /// and cleared right after. While it is true, BeforeCheck does not skip the code action and
        /// AfterCheck relabels the action as Keyboard so the change is reported; AfterCheck also
        /// clears it before raising OnNodeCheckedChanged.
        /// </summary>
        private bool isNodeCheckStateChanged = false;
        /// <summary>
        /// Last state chosen by ExpandAll or CollapseAll, which ExpandCollapseToPrevState replays;
        /// expanding or collapsing single nodes does not change it.
        /// </summary>
        private bool ExpandedAllState = false;
        /// <summary>
        /// Column definitions kept from the last PopulateColumn call. It stays null until then, and
        /// a foreach over a null list throws NullReferenceException, so every cell write and column
        /// lookup needs PopulateColumn first. Most lookups match entries by Name, while cells are
        /// named by HeaderName.
        /// </summary>
        private List<INodeColumn> treeViewColumnList;

        /// <summary>
        /// Raised from a header mouse-down with the visible column definition whose Name matches
        /// the clicked header's ColumnName; only headers given a header image are wired to the
        /// mouse-down handler.
        /// </summary>
        public event ColumnClicked OnColumnClicked;
        /// <summary>
        /// Raised from AfterCheck with the cell's new state, the row data in the node's Tag and the
        /// cell name, which is the column's HeaderName.
        /// </summary>
        public event NodeCheckedStateChanged OnNodeCheckedChanged;
        /// <summary>
        /// Carries only Expand or Collapse, not which node changed.
        /// </summary>
        public event NodeExpandCollapse OnNodeExpandCollapse;
        /// <summary>
        /// Acts as a gate: BeforeCheck cancels a check change when it returns false for the cell's
        /// current state, and header clicks pass only when it returns true for Checked.
        /// </summary>
        public event CheckLicence OnCheckLicence;
        /// <summary>
        /// Asked with the cell name before a check change; a false answer cancels the change before
        /// the licence handler is consulted.
        /// </summary>
        public event CheckColumnEditable OnCheckColumnEditable;
        /// <summary>
        /// Method to Expand All Nodes of Tree
        /// </summary>
        public void ExpandAll()
        {
            try
            {
                // Only top-level nodes are set; nested nodes keep their own Expanded value, so
                // what appears under an opened root still follows each child's own state.
                foreach (DevComponents.AdvTree.Node treeNode in Nodes)
                {
                    treeNode.Expanded = true;
                }

                // Recorded only after every root has been set, so an exception in the loop leaves
                // the previous remembered state in place.
                ExpandedAllState = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to Collapse All the Nodes of the Tree.
        /// </summary>
        public void CollapseAll()
        {
            try
            {
                foreach (DevComponents.AdvTree.Node treeNode in Nodes)
                {
                    treeNode.Expanded = false;
                }

                ExpandedAllState = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to expand or collapse all nodes to its previous state.
        /// Used when drag and drop of items.
        /// </summary>
        public void ExpandCollapseToPrevState()
        {
            try
            {
                // Unlike most methods here, which rethrow, this one writes exceptions to the trace
                // and swallows them.
                if (ExpandedAllState)
                {
                    ExpandAll();
                }
                else
                {
                    CollapseAll();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Check Node based on Node ID and Column Name
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="nodeData"></param>
        /// <param name="bIsChecked"></param>
        public void CheckNode(string columnName, INodeRowData nodeData, bool bIsChecked)
        {
            try
            {
                // The node is found by the row's ID, not by object identity. Its Tag is then
                // replaced with the passed object, so later reads return the caller's instance,
                // and the row's NodeStyle is layered onto the node style.
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData);
                SetNodeValue(treeNode, columnName, bIsChecked);
                treeNode.Tag = nodeData;
                SetAppearance(treeNode, nodeData.NodeStyle);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Check Node based on Node ID and Column Name
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="nodeData"></param>
        /// <param name="checkState"></param>
        public void CheckNode(string columnName, INodeRowData nodeData, CheckState checkState)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData);
                // Unlike the bool overload, this applies no style; a CheckState argument takes the
                // direct branch of the checkbox case, so Indeterminate can be set this way.
                SetNodeValue(treeNode, columnName, checkState);
                treeNode.Tag = nodeData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsNodeChecked(string ID, string columnName)
        {
            try
            {
                // GetNodeValue returns the boxed Checked bool for a checkbox column and the cell
                // text for other column types. Its string form is turned back into a bool, with
                // false given as the fallback argument.
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                return CommonFunctions.GetBoolSafely(GetNodeValue(treeNode, columnName).ToString(), false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<INodeRowData> GetProgramStepNodes()
        {
            try
            {
                List<INodeRowData> nodeDataList = new List<INodeRowData>();
                // Only top-level nodes are collected. Each Tag object is updated in place with the
                // node's current CheckState and Expanded value before it is returned, so the
                // caller gets the same instances that were stored, brought in line with the
                // screen.
                foreach (DevComponents.AdvTree.Node node in Nodes)
                {
                    INodeRowData data = node.Tag as INodeRowData;
                    data.NodeCheckedState = node.CheckState;
                    data.IsExpanded = node.Expanded;
                    nodeDataList.Add(data);
                }
                return nodeDataList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to get the Tree View Column Data
        /// </summary>
        /// <param name="columnName">Name of the Column for which data is required</param>
        /// <returns></returns>
        public INodeColumn GetTreeViewColumnData(string columnName)
        {
            try
            {
                // Returns the first entry whose Name matches and which is visible; a hidden column
                // with that name gives null, as does an unknown name.
                foreach (INodeColumn nodeData in treeViewColumnList)
                {
                    if (nodeData.Name == columnName && nodeData.IsVisible)
                    {
                        return nodeData;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        public TreeListViewControl()
        {
            // Designer setup runs first so that the tree settings, styles and handlers below apply
            // to the already named and sized control.
            InitializeComponent();
            InitializeTreeControl();
        }

        public event ItemsDropped OnItemDropped;
        public event NodeSelected OnNodeSelected;

        public Control TreeViewControl
        {
            // The control is itself the tree, so callers host this instance directly.
            get { return this; }
        }

        public void Expand(INodeRowData nodeData)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData);
                // The node is looked up by the row's ID anywhere in the tree, not only among the
                // roots.
                treeNode.Expand();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Collapse(INodeRowData nodeData)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData);
                treeNode.Collapse();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs once from the constructor and sets, in order, tree properties, the three styles,
        /// renderer selection colours, the tooltip provider and the event handlers.
        /// </summary>
        private void InitializeTreeControl()
        {
            try
            {
                this.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
                // AdvTreeSettings is reached through the type, so this static setting turns off
                // horizontal scroll-into-view of the selection for every AdvTree in the process,
                // not only this one.
                AdvTreeSettings.SelectedScrollIntoViewHorizontal = false;
                this.AllowDrop = true;
                this.BackColor = System.Drawing.SystemColors.Window;
                this.BackgroundStyle.Class = "TreeBorderKey";
                this.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
                this.PathSeparator = ";";
                // Any node can join a multi-selection, whatever its level or parent.
                this.MultiSelect = true;
                this.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.AnyNode;
                this.SuspendPaint = false;
                this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
                this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
                this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
                // The three styles are created before they are assigned, so the tree holds the
                // same objects that are configured below, and the later property changes still
                // reach it.
                this.NodeStyleSelected = this.elementStyle2;
                this.ColumnStyleNormal = this.elementStyle3;

                // 
                // elementStyle1
                // 
                this.elementStyle1.Name = "elementStyle1";
                this.elementStyle1.TextColor = SystemColors.ControlText;
                this.elementStyle1.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
                this.NodeStyle = this.elementStyle1;
                this.Styles.Add(this.elementStyle1);

                // 
                // elementStyle2
                // 
                this.Styles.Add(this.elementStyle2);
                // Same RGB values as the highlight fill set on the renderer below, so the selected
                // node style and the highlighted cells share one colour.
                this.elementStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(217)))), ((int)(((byte)(232)))));
                this.elementStyle2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(217)))), ((int)(((byte)(232)))));
                this.elementStyle2.Name = "elementStyle2";

                // 
                // elementStyle3
                // 
                this.elementStyle3.Padding = 8;
                this.elementStyle3.TextColor = Color.Black;

                 //Have renderer change the selection color.

                Office2007Renderer renderer = GlobalManager.Renderer as Office2007Renderer;
                //Check if we are using Office renderer
                if (renderer == null)
                    return;

                // Reaching this line requires the global renderer to be an Office2007Renderer;
                // otherwise the method has already returned, and the tooltip object and all event
                // subscriptions further down are never set up. The colour table belongs to that
                // global renderer, so these selection colours apply to every AdvTree it draws.
                Office2007ColorTable colorTable = renderer.ColorTable;
                colorTable.AdvTree.Selection.HighlightCells.Fill = new GradientFill(Color.FromArgb(208, 217, 232), Color.FromArgb(208, 217, 232));
                colorTable.AdvTree.Selection.HighlightCells.Border = new DevComponents.WinForms.Drawing.SolidBorder(Color.LightBlue);
                colorTable.AdvTree.Selection.HighlightCells.InnerBorder = new DevComponents.WinForms.Drawing.SolidBorder(Color.LightBlue);

                // Apply Office 2007 color table that controls finer look and feel aspect of the renderer
                RibbonPredefinedColorSchemes.ApplyOffice2007ColorTable(this);

                // Created only on the Office renderer path; SetSuperToolTip and RemoveSuperToolTip
                // both use this instance.
                superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
                superTooltip1.CheckTooltipPosition = false;
                superTooltip1.IgnoreFormActiveState = true;
                superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
                superTooltip1.PositionBelowControl = false;
                superTooltip1.ShowTooltipImmediately = true;
                // Handlers are attached here and never detached. NodeClick and the BeforeCheck and
                // AfterCheck handlers cooperate through isNodeCheckStateChanged.
                this.AfterCheck += DotNetBarTreeViewControl_AfterCheck;
                this.NodeClick += TreeListViewControl_NodeClick;

                this.DragDrop += TreeListViewControl_DragDrop;
                this.DragEnter += TreeListViewControl_DragEnter;
                this.AfterExpand += TreeListViewControl_AfterExpand;
                this.AfterCollapse += TreeListViewControl_AfterCollapse;
                this.BeforeCheck += TreeListViewControl_BeforeCheck;
                // The drag feedback handler refuses every internal node drop, while external data
                // dropped on the control is passed on by the DragDrop handler.
                this.NodeDragFeedback += TreeListViewControl_NodeDragFeedback;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region "Tree Control Helper Functions"

        /// <summary>
        /// Get the Tree Node reference for INodeRowData class
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        private DevComponents.AdvTree.Node GetNodeFromINodeRowData(INodeRowData nodeData)
        {
            try
            {
                // Searches the whole tree from the roots using only the row's ID.
                return GetNodeFromINodeRowData(this.Nodes, nodeData.ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the Tree Node reference for INodeRowData class
        /// </summary>
        /// <param name="treeNodeList">Top Level Node reference. We need to search in all child nodes.</param>
        /// <returns></returns>
        private DevComponents.AdvTree.Node GetNodeFromINodeRowData(DevComponents.AdvTree.NodeCollection treeNodeList, string nodeID)
        {
            INodeRowData nodeData;
            try
            {
                // Depth-first in collection order: a node is checked before its children, and its
                // children before its later siblings, so with duplicate IDs the first in that
                // order wins. Nodes whose Tag is not an INodeRowData are not matched, but their
                // children are still searched. Example: for roots A (children A1, A2) and B,
                // searching for A2's ID visits A, A1, then A2 and stops.
                foreach (DevComponents.AdvTree.Node treeNode in treeNodeList)
                {
                    nodeData = treeNode.Tag as INodeRowData;
                    if ((nodeData != null)&&(nodeData.ID == nodeID))
                    {
                        return treeNode;
                    }
                    else
                    {
                        if ((treeNode.Nodes != null) && (treeNode.Nodes.Count > 0))
                        {
                            DevComponents.AdvTree.Node finalNode = GetNodeFromINodeRowData(treeNode.Nodes, nodeID);
                            if (finalNode != null)
                            {
                                return finalNode;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Null means that no node in this collection or below it carries the ID.
            return null;
        }

        /// <summary>
        /// Get the Tree Node reference for INodeRowData class, where parent ID is given as input.
        /// </summary>
        /// <param name="parentID">Parent ID</param>
        /// <returns></returns>
        private DevComponents.AdvTree.Node GetNodeFromINodeRowData(string parentID)
        {
            DevComponents.AdvTree.Node parentTreeNode = null;
            try
            {
                // A null or empty ID returns null without any search, so it never matches a row
                // whose ID is empty.
                if ((parentID == null)||(parentID == string.Empty))
                {
                    return null;
                }
                else
                {
                    parentTreeNode = GetNodeFromINodeRowData(this.Nodes, parentID);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return parentTreeNode;
        }
        /// <summary>
        /// Check if column header exists in the tree control.
        /// </summary>
        /// <param name="HeaderName"></param>
        /// <returns></returns>
        private DevComponents.AdvTree.ColumnHeader CheckIfColumnHeaderExists(string HeaderName)
        {
            try
            {
                // Matches the header's displayed Text, which PopulateColumn sets from HeaderName.
                foreach (DevComponents.AdvTree.ColumnHeader header in this.Columns)
                {
                    if (header.Text == HeaderName)
                    {
                        return header;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Check if column name exists in the tree control.
        /// </summary>
        /// <param name="HeaderName"></param>
        /// <returns></returns>
        private DevComponents.AdvTree.ColumnHeader CheckIfColumnNameExists(string HeaderName)
        {
            try
            {
                // Matches the header's Name, which PopulateColumn sets from the column's Name;
                // when several entries share one header text, the Name comes from the last of
                // them.
                foreach (DevComponents.AdvTree.ColumnHeader header in this.Columns)
                {
                    if (header.Name == HeaderName)
                    {
                        return header;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        private void SetAppearance(DevComponents.AdvTree.Node treeNode, INodeStyle nodeStyle)
        {
            try
            {
                // A node may have no style of its own, so one is created for the properties below
                // to be written into.
                if (treeNode.Style == null)
                {
                    treeNode.Style = new ElementStyle();
                }
                // Each property is copied only when it is set: Color.Empty and a null font keep
                // whatever the node already has, so passing Empty cannot reset an earlier colour.
                if (nodeStyle.TextColor != System.Drawing.Color.Empty)
                {
                    treeNode.Style.TextColor = nodeStyle.TextColor;
                }
                if (nodeStyle.TextFont != null)
                {
                    treeNode.Style.Font = nodeStyle.TextFont;
                }
                if (nodeStyle.BackColor != System.Drawing.Color.Empty)
                {
                    treeNode.Style.BackColor = nodeStyle.BackColor;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Add Tree Node to the tree control with data and parent information.
        /// </summary>
        /// <param name="rowNodeData"></param>
        /// <param name="parentTreeNode"></param>
        private void AddTreeNode(INodeRowData rowNodeData, DevComponents.AdvTree.Node parentTreeNode)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = new DevComponents.AdvTree.Node();

                // The node joins its collection before its cells are filled; a null parent makes
                // it a root.
                if (parentTreeNode != null)
                {
                    parentTreeNode.Nodes.Add(treeNode);
                }
                else
                {
                    this.Nodes.Add(treeNode);
                }
                // Existing cells are removed so that each cell is then created by GetNodeCell,
                // named with the column's HeaderName and appended in the order of
                // rowNodeData.Items.
                treeNode.Cells.Clear();
                foreach (INodeData nodeData in rowNodeData.Items)
                {
                    //Select the Column Type. Assume that any front end will share columns across maximum
                    SetNodeValue(treeNode, nodeData.ColumnName, nodeData, rowNodeData);
                }

                // The Tag is set last, so the node cannot be found by ID while its cells are being
                // written.
                treeNode.Tag = rowNodeData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void AddTreeNode(INodeRowData rowNodeData, DevComponents.AdvTree.Node parentTreeNode, int insertIndex)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = new DevComponents.AdvTree.Node();
                if (parentTreeNode != null)
                {
                    // insertIndex is a position in the target collection: the new node takes it
                    // and the node previously there moves down one place. Example: inserting at 2
                    // among five children makes the new node third and the old third node fourth.
                    parentTreeNode.Nodes.Insert(insertIndex, treeNode);
                }
                else
                {
                    this.Nodes.Insert(insertIndex, treeNode);
                }
                treeNode.Cells.Clear();
                foreach (INodeData nodeData in rowNodeData.Items)
                {
                    //Select the Column Type. Assume that any front end will share columns across maximum
                    SetNodeValue(treeNode, nodeData.ColumnName, nodeData, rowNodeData);
                }

                treeNode.Tag = rowNodeData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private ColumnType GetColumnType(string columnName)
        {
            try
            {
                // A hidden column, or a name not in the list, gives ColumnType.None, which the
                // value writer treats as nothing to write.
                foreach (INodeColumn nodeData in treeViewColumnList)
                {
                    if ((nodeData.Name == columnName)&&(nodeData.IsVisible))
                    {
                        return nodeData.ControlType;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ColumnType.None;
        }

        /// <summary>
        /// Set the value onto the tree node control based on the value of object and the node (Node, Cell or Label in DotNetBar case)
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="strColumnName"></param>
        /// <param name="data"></param>
        private void SetNodeValue(DevComponents.AdvTree.Node treeNode, string strColumnName, object data)
        {
            try
            {
                // The path for single-value writes from outside: the column type decides how the
                // object is read, and none of the image, tooltip or style handling of the row-item
                // overload takes place.
                ColumnType columnType = GetColumnType(strColumnName);
                DevComponents.AdvTree.Cell cell = GetNodeCell(treeNode, strColumnName);
                if (cell != null)
                {
                    SetNodeValue(columnType, data, cell, treeNode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to Get the Column name based on the parameter.
        /// Difficult to set the name into the column
        /// </summary>
        /// <param name="strColumnName"></param>
        /// <returns></returns>
        private string GetColumnName(string strColumnName)
        {
            try
            {
                // Maps a column Name to its HeaderName, which is the name given to cells; unlike
                // GetColumnType, visibility is not checked, and an unknown name gives
                // string.Empty.
                foreach (INodeColumn nodeData in treeViewColumnList)
                {
                    if (nodeData.Name == strColumnName)
                    {
                        return nodeData.HeaderName;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return string.Empty;
        }

        private DevComponents.AdvTree.Cell GetNodeCell(DevComponents.AdvTree.Node treeNode, string strColumnName)
        {
            DevComponents.AdvTree.Cell treeCell = null;
            // Cells are named by header name, so the incoming column Name is translated first.
            strColumnName = GetColumnName(strColumnName);
            try
            {
                // Linear scan in which treeCell is reset to null on every miss, so only a matching
                // cell survives the loop.
                for (int ctr = 0; ctr < treeNode.Cells.Count; ctr++)
                {
                    treeCell = treeNode.Cells[ctr];
                    if (treeCell.Name == strColumnName)
                    {
                        break;
                    }
                    else
                    {
                        treeCell = null;
                    }
                }
                // A missing cell is appended to the end of the node's cells, so a lookup creates
                // the cell as a side effect; reading through GetNodeValue also adds an empty cell
                // when the node had none for that column.
                if (treeCell == null)
                {
                    treeCell = new DevComponents.AdvTree.Cell();
                    treeCell.Name = strColumnName;
                    treeNode.Cells.Add(treeCell);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return treeCell;
        }

        /// <summary>
        /// Get the column Name based on the passed name
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private INodeColumn GetNodeData(string columnName)
        {
            try
            {
                // Same rule as GetTreeViewColumnData: the first visible entry with that Name,
                // otherwise null.
                foreach (INodeColumn nodeData in treeViewColumnList)
                {
                    if ((nodeData.Name == columnName) && (nodeData.IsVisible))
                    {
                        return nodeData;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        private void SetNodeValue(DevComponents.AdvTree.Node treeNode, string strColumnName, INodeData data, INodeRowData rowNodeData)
        {
            try
            {
                // Looks up the type and cell as the three-argument overload does, then adds the
                // item's image, tooltip and style on top.
                ColumnType columnType = GetColumnType(strColumnName);
                DevComponents.AdvTree.Cell cell = GetNodeCell(treeNode, strColumnName);
                if (cell != null)
                {
                    SetNodeValue(columnType, data.Data, cell, treeNode);
                    // An item without an image clears any image left on the cell by an earlier
                    // write, so an update can remove images.
                    if (data.ImageData != null)
                    {
                        cell.ImageAlignment = eCellPartAlignment.NearCenter;
                        cell.Images.Image = data.ImageData;
                    }
                    else
                    {
                        if (cell.Images.Image != null)
                        {
                            cell.Images.Image = null;
                        }
                    }
                    // The tooltip is per node, not per cell: non-empty text replaces the node's
                    // tooltip, so when several items carry text the last one written wins. Empty
                    // text removes the node tooltip only for the column whose Name equals
                    // colCustomStep; for other columns an earlier tooltip stays.
                    if (string.IsNullOrEmpty(data.ToolTipText) == false)
                    {
                        SetSuperToolTip(treeNode, data);
                    }
                    else
                    {
                        if (strColumnName == colCustomStep)
                        {
                            RemoveSuperToolTip(treeNode);
                        }
                    }

                    // Runs after the value writer has made a checkbox column's box visible, so
                    // DisplayTextOnly hides it again; a false value does not turn the box back on
                    // here.
                    if (rowNodeData.DisplayTextOnly == true)
                    {
                        cell.CheckBoxVisible = false;
                    }
                }
                // Runs even when no cell was found, using the item's style rather than the row's,
                // so each item's style is layered onto the same node style in turn.
                SetAppearance(treeNode, data.NodeStyle);
                // Selectability comes from the row and is rewritten for each item.
                treeNode.Selectable = rowNodeData.IsSelectable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SetNodeValue(ColumnType columnType, object data, DevComponents.AdvTree.Cell cell, DevComponents.AdvTree.Node treeNode)
        {
            try
            {
                switch (columnType)
                {
                    // data must be a CheckState or a bool: a CheckState is assigned directly, and
                    // anything else is unboxed as bool, which throws InvalidCastException for
                    // another type and NullReferenceException for null. SetChecked is given
                    // eTreeAction.Code, so BeforeCheck returns early and AfterCheck ignores it
                    // unless a click-driven change is in progress.
                    case ColumnType.CheckBox:
                        cell.CheckBoxVisible = true;
                        if (data is CheckState)
                        {
                            cell.CheckState = (CheckState)data;
                        }
                        else
                        {
                            cell.SetChecked((bool)data, eTreeAction.Code);
                        }
                        // Three-state mode lets the cell hold Indeterminate, which the click cycle
                        // in the node click handler uses.
                        cell.CheckBoxThreeState = true;
                        cell.CheckBoxAlignment = eCellPartAlignment.NearTop;
                        break;

                    case ColumnType.Image:
                        // The cast throws if data is not an Image; a null value clears the image.
                        cell.Images.Image = (Image)data;
                        break;

                    case ColumnType.None:
                        break;

                    default:
                        // The style is built only once per cell, so the first write fixes the
                        // wrapping choice and later writes keep it even if the node moves.
                        if (cell.StyleNormal == null)
                        {
                            cell.StyleNormal = new ElementStyle();
                            // Child rows, and a cell whose name equals the Name of the column at
                            // index 2, wrap and trim by character, while other cells of top-level
                            // rows stay on one line with a path-style ellipsis. Because of the
                            // short-circuit, Columns[2] is read only for nodes without a parent.
                            if ((treeNode.Parent != null) || (cell.Name == this.Columns[2].Name))
                            {
                                cell.StyleNormal.WordWrap = true;
                                cell.StyleNormal.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.Character;
                            }
                            else
                            {
                                cell.StyleNormal.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.EllipsisPath;
                            }
                        }
                        // A null value leaves the previous text; any other value is shown by its
                        // ToString with surrounding whitespace removed, so "  Step 1 " shows as
                        // "Step 1".
                        if (data != null)
                        {
                            cell.Text = data.ToString().Trim();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private object GetNodeValue(DevComponents.AdvTree.Node treeNode, string columnName)
        {
            try
            {
                // Gives the boxed Checked bool for checkbox columns, the cell Text for every other
                // type except None, and null for None.
                ColumnType columnType = GetColumnType(columnName);
                DevComponents.AdvTree.Cell cell = GetNodeCell(treeNode, columnName);
                if (cell != null)
                {
                    switch (columnType)
                    {
                        case ColumnType.CheckBox:
                            return cell.Checked;

                        case ColumnType.None:
                            break;

                        default:
                            return cell.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Sets the tooltip for Cell
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="NodeData"></param>
        private void SetSuperToolTip(DevComponents.AdvTree.Cell cell, INodeData NodeData)
        {
            try
            {
                // Registers the cell with the shared tooltip provider, using empty header and
                // footer texts, the system tooltip colours and the item's ToolTipText as the body.
                System.ComponentModel.IComponent iComponent = cell as System.ComponentModel.IComponent;
                SuperTooltipInfo info = new SuperTooltipInfo("", "", NodeData.ToolTipText, null, null, DevComponents.DotNetBar.eTooltipColor.System);
                superTooltip1.SetSuperTooltip(iComponent, info);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets the tooltip for Node
        /// </summary>
        /// <param name="NodeData"></param>
        private void SetSuperToolTip(DevComponents.AdvTree.Node treeNode, INodeData NodeData)
        {
            try
            {
                // Any existing entry for the node is removed first, so the provider holds at most
                // one entry per node.
                RemoveSuperToolTip(treeNode);
                System.ComponentModel.IComponent iComponent = treeNode as System.ComponentModel.IComponent;
                SuperTooltipInfo info = new SuperTooltipInfo("", "", NodeData.ToolTipText, null, null, DevComponents.DotNetBar.eTooltipColor.System);
                superTooltip1.SetSuperTooltip(iComponent, info);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the tooltip set for particular Node.
        /// </summary>
        /// <param name="treeNode"></param>
        private void RemoveSuperToolTip(DevComponents.AdvTree.Node treeNode)
        {
            try
            {
                // Removes the table entry keyed by the node; a node without a tooltip is left
                // alone.
                if (superTooltip1.SuperTooltipInfoTable.ContainsKey(treeNode))
                {
                    superTooltip1.SuperTooltipInfoTable.Remove(treeNode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void RemoveNodeFromINodeRowData(DevComponents.AdvTree.NodeCollection treeNodeList, INodeRowData nodeData)
        {
            try
            {
                // At each level the scan stops after its own first match, but a match inside a
                // subtree does not stop the scan of the levels above it; children of non-matching
                // nodes are searched too.
                foreach (DevComponents.AdvTree.Node treeNode in treeNodeList)
                {
                    INodeRowData treeNodeData = treeNode.Tag as INodeRowData;
                    if ((treeNodeData != null) && (treeNodeData.ID == nodeData.ID))
                    {
                        treeNodeList.Remove(treeNode);
                        return;
                    }
                    else
                    {
                        if ((treeNode.Nodes != null) && (treeNode.Nodes.Count > 0))
                        {
                            RemoveNodeFromINodeRowData(treeNode.Nodes, nodeData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Control Events

        private void TreeListViewControl_NodeDragFeedback(object sender, TreeDragFeedbackEventArgs e)
        {
            try
            {
                // Every internal node drop target is refused, so the tree itself never moves nodes
                // by dragging.
                e.AllowDrop = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void TreeListViewControl_BeforeCheck(object sender, AdvTreeCellBeforeCheckEventArgs e)
        {
            try
            {
                // Skipped when the change comes from code outside a click, since value writes use
                // eTreeAction.Code, and whenever the cell is currently Indeterminate, so leaving
                // Indeterminate is never vetoed. Example: a click that cycles Checked to
                // Indeterminate runs the editability and licence checks, while the next step from
                // Indeterminate to Unchecked does not.
                if (((e.Action == eTreeAction.Code) && (!isNodeCheckStateChanged)) || (e.Cell.CheckState == CheckState.Indeterminate))
                {
                    return;
                }

                // Editability is asked first, with the cell name; a false answer cancels the
                // change and the licence handler is not consulted.
                if (OnCheckColumnEditable != null)
                {
                    e.Cancel = !OnCheckColumnEditable(e.Cell.Name);
                    if (e.Cancel == true)
                    {
                        return;
                    }
                }

                if (OnCheckLicence != null)
                {

                    // The licence handler receives the cell's state from before the change, and a
                    // false answer cancels it.
                    e.Cancel = !OnCheckLicence(e.Cell.CheckState);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void TreeListViewControl_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Every effect is offered for any data entering the control; what happens to the
                // data is left to OnItemDropped subscribers.
                e.Effect = DragDropEffects.All;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void TreeListViewControl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (OnItemDropped != null)
                {
                    // Only the raw IDataObject is passed on, not the drop position or target node.
                    this.OnItemDropped(e.Data);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void treeColumn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Header clicks count only for the left button, only when the tree has at least
                // one root node, and only if a licence handler exists and approves the Checked
                // state.
                if ((e.Button == MouseButtons.Left) && (Nodes.Count > 0))
                {
                    if ((OnCheckLicence != null) && (OnCheckLicence(CheckState.Checked)))
                    {
                        // X is relative to the header, and the click must fall between 0 and the
                        // header's absolute width minus 4. Example: on a 100-pixel header, X from
                        // 0 to 95 counts and 96 to 99 does not.
                        if (e.X >= 0 && e.X < ((DevComponents.AdvTree.ColumnHeader)sender).Width.Absolute - 4)
                        {
                            // The header's ColumnName holds the column's Name, so the definition
                            // is found by Name; a hidden column is passed as null.
                            OnColumnClicked(GetNodeData(((DevComponents.AdvTree.ColumnHeader)sender).ColumnName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void TreeListViewControl_AfterCollapse(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            try
            {
                if (OnNodeExpandCollapse != null)
                {
                    // Raised for a collapse of any node; only the direction is passed.
                    OnNodeExpandCollapse(ExpandState.Collapse);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void TreeListViewControl_AfterExpand(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            try
            {
                if (OnNodeExpandCollapse != null)
                {
                    // Raised for an expansion of any node, including the root expansions made by
                    // ExpandAll.
                    OnNodeExpandCollapse(ExpandState.Expand);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void DotNetBarTreeViewControl_AfterCheck(object sender, DevComponents.AdvTree.AdvTreeCellEventArgs e)
        {
            try
            {

                //This is to handle threading issue, where both NodeClick and Cell boundary check.
                //This also means that, we need to allow the Cell After check only if boundary is crossed, 
                //Or else, remaining All NodeCheck state can be changed in Node Click event.
                if (isNodeCheckStateChanged == true)
                {
                    // A change made by the click handler arrives as a code action; relabelling it
                    // as Keyboard lets it pass the code filter below and be reported like a user
                    // change.
                    e.Action = eTreeAction.Keyboard;
                }

                // Plain code writes, such as SetChecked calls from the value writer, stop here and
                // raise no event.
                if (e.Action == eTreeAction.Code)
                {
                    return;
                }

                if (e.Cell.CheckState == CheckState.Indeterminate)
                {
                    // An Indeterminate result is turned into unchecked through SetChecked with a
                    // Keyboard action, and no event is raised for the Indeterminate state itself;
                    // any check notification the tree raises for that call comes back through this
                    // handler.
                    e.Cell.SetChecked(false, eTreeAction.Keyboard);
                    return;
                }
                if (e.Cell.Parent.Tag != null)
                {
                    // Nodes without a Tag raise nothing. The flag is cleared before the event, so
                    // check changes made by subscribers are filtered as ordinary code writes.
                    isNodeCheckStateChanged = false;
                    if (OnNodeCheckedChanged != null)
                    {
                        OnNodeCheckedChanged(e.Cell.CheckState, e.Cell.Parent.Tag as INodeRowData, e.Cell.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void TreeListViewControl_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            try
            {
                if (OnNodeSelected != null)
                {
                    // Selection is reported first, for a click anywhere on the node, even when the
                    // click then cycles a check state.
                    OnNodeSelected(e.Node.Tag as INodeRowData);
                }

                //This is o test whether user clicked the check box, if so, set the threadNodeClick to true. and change
                //stat accordingly.
                //Handled differently because e.Cell in the NodeClick event is not initialized.
                //Another downside of  this design is that, e.Cell.Name and e.Cell.CheckState is read completely by 
                //Event selector. Simple we rely on after check for validation.
                // The clicked cell's name is matched against the columns' header names. Only
                // visible columns match, so clicks on hidden or unknown columns never cycle the
                // state.
                string name = e.Node.SelectedCell.Name;
                INodeColumn data = treeViewColumnList.Find(c => c.HeaderName == name && c.IsVisible);
                if ((data != null) && (data.IsCellCheckChange == true))
                {
                    // Only a left click inside the text bounds of the selected cell changes the
                    // state.
                    if ((e.Button == MouseButtons.Left) && (e.Node.SelectedCell.TextBounds.Contains(e.X, e.Y)))
                    {
                        isNodeCheckStateChanged = true;
                        // Cycle order: Checked becomes Indeterminate, Unchecked becomes Checked,
                        // and Indeterminate becomes Unchecked.
                        if (e.Node.SelectedCell.CheckState == CheckState.Checked)
                        {
                            e.Node.SelectedCell.CheckState = CheckState.Indeterminate;
                        }
                        else if (e.Node.SelectedCell.CheckState == CheckState.Unchecked)
                        {
                            e.Node.SelectedCell.CheckState = CheckState.Checked;
                        }
                        else if (e.Node.SelectedCell.CheckState == CheckState.Indeterminate)
                        {
                            e.Node.SelectedCell.CheckState = CheckState.Unchecked;
                        }
                        // Cleared again here in case AfterCheck returned before clearing it, so
                        // later code writes are filtered once more.
                        isNodeCheckStateChanged = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion

        #region ITreeViewControl implementation
        public void PopulateColumn(List<INodeColumn> treeColumnList)
        {
            DevComponents.AdvTree.ColumnHeader column;
            try
            {
                // Existing headers are dropped first, so CheckIfColumnHeaderExists below only
                // finds headers added earlier in this same loop. The list is stored by reference,
                // so later lookups read the caller's list.
                this.Columns.Clear();
                treeViewColumnList = treeColumnList;
                foreach (INodeColumn nodeData in treeColumnList)
                {
                    // Entries are merged by HeaderName: a second entry with the same header text
                    // adds no column. Example: two such entries with widths 80 and 120 give one
                    // 120-wide column carrying the second entry's Name; with widths 120 then 80
                    // the column stays 120 wide but still takes the second Name.
                    column = CheckIfColumnHeaderExists(nodeData.HeaderName);
                    if (column == null)
                    {
                        column = new DevComponents.AdvTree.ColumnHeader();
                        // Only columns that need and have a header image get the mouse-down
                        // handler, so only they can raise OnColumnClicked.
                        if (nodeData.HeaderImageRequired && nodeData.HeaderImage != null)
                        {
                            column.Image = nodeData.HeaderImage;
                            column.MouseDown += treeColumn_MouseDown;
                            column.ImageAlignment = DevComponents.AdvTree.eColumnImageAlignment.Left;
                        }
                        // Name and ColumnName both hold the column's Name, while Text holds the
                        // HeaderName, which is also the name given to cells.
                        column.Name = nodeData.Name;
                        column.ColumnName = nodeData.Name;
                        column.Visible = nodeData.IsVisible;
                        column.Width.Absolute = nodeData.Width;
                        column.MinimumWidth = nodeData.MinimumColumnWidth;
                        column.Text = nodeData.HeaderName;
                        this.Columns.Add(column);
                    }
                    else
                    {
                        //If Existing column width is less than the column width desired to be 
                        //set, rearrange the size
                        if (nodeData.Width > column.Width.Absolute)
                        {
                            column.Width.Absolute = nodeData.Width;
                            column.MinimumWidth = nodeData.MinimumColumnWidth;
                        }
                        column.Name = nodeData.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ChangeHeaderImage(INodeColumn nodeData)
        {
            try
            {
                if (nodeData.HeaderImage != null)
                {
                    // The header is found by comparing its Name with this column's HeaderName; a
                    // null image leaves the header unchanged.
                    DevComponents.AdvTree.ColumnHeader headerColumn = CheckIfColumnNameExists(nodeData.HeaderName);
                    headerColumn.Image = nodeData.HeaderImage;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddChild(INodeRowData nodeData, INodeRowData parentNode)
        {
            DevComponents.AdvTree.Node parentTreeNode = null;

            try
            {
                // A null parent adds a root, and so does a parent that the ID lookup cannot find,
                // because it returns null.
                if (parentNode != null)
                {
                    parentTreeNode = GetNodeFromINodeRowData(parentNode);
                }
                AddTreeNode(nodeData, parentTreeNode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddChild(INodeRowData nodeData, string parentID, string insertID)
        {
            try
            {
                // A null or blank insertID, or one not found in the tree, falls back to appending
                // under parentID.
                if ((insertID == null) || (insertID.Trim() == string.Empty))
                {
                    AddChild(nodeData, parentID);
                }
                else
                {
                    DevComponents.AdvTree.Node treeInsertNode = null;
                    //Here, check that whether insert will lead to vertical insert.
                    treeInsertNode = GetNodeFromINodeRowData(insertID);
                    if (treeInsertNode != null)
                    {
                        DevComponents.AdvTree.Node parentTreeNode = null;
                        if ((parentID != null) && (parentID != string.Empty))
                        {
                            parentTreeNode = GetNodeFromINodeRowData(parentID);
                        }
                        // The insert node's Index is its position in its own collection and is
                        // used in the parent's collection, so when both share that parent the new
                        // row lands just before the insert node.
                        AddTreeNode(nodeData, parentTreeNode, treeInsertNode.Index);
                    }
                    else
                    {
                        AddChild(nodeData, parentID);
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddChild(INodeRowData nodeData, string parentID)
        {
            DevComponents.AdvTree.Node parentTreeNode = null;

            try
            {
                // A null or empty parentID adds a root, and so does an unknown one, because the
                // lookup returns null.
                if ((parentID != null) && (parentID != string.Empty))
                {
                    parentTreeNode = GetNodeFromINodeRowData(parentID);
                }
                AddTreeNode(nodeData, parentTreeNode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddParent(INodeRowData nodeData)
        {
            try
            {
                // Appends the row as the last root.
                AddTreeNode(nodeData, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SelectNode(string ID)
        {
            try
            {
                // A null or empty ID keeps the current selection, while an unknown ID assigns null
                // to SelectedNode.
                if ((ID == null) || (ID == string.Empty))
                {
                    return;
                }

                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                this.SelectedNode = treeNode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SelectandCheckNode(string ID)
        {
            try
            {
                if ((ID == null) || (ID == string.Empty))
                {
                    return;
                }

                // Unlike SelectNode, an unknown ID changes nothing here; the node's own Checked
                // property is set after it becomes selected.
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                if (treeNode != null)
                {
                    this.SelectedNode = treeNode;
                    this.SelectedNode.Checked = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SelectandUnCheckNode(string ID)
        {
            try
            {
                if ((ID == null) || (ID == string.Empty))
                {
                    return;
                }

                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                if (treeNode != null)
                {
                    this.SelectedNode = treeNode;
                    this.SelectedNode.Checked = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SelectNode(List<string> nodeIDList)
        {
            try
            {
                // Each ID is assigned to SelectedNode in turn, so the last ID in the list is the
                // one left there, and an unknown or empty ID assigns null.
                foreach (string ID in nodeIDList)
                {
                    DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                    this.SelectedNode = treeNode;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public INodeRowData GetTreeNodeData(string ID)
        {
            try
            {
                // Returns the stored Tag object, the same instance last passed to an add, update
                // or check call for that ID.
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                if (treeNode != null)
                {
                    return treeNode.Tag as INodeRowData;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        public INodeRowData GetTreeNodeData(string ID, string parentID)
        {
            DevComponents.AdvTree.Node parentTreeNode = null;
            DevComponents.AdvTree.Node treeNode = null;

            try
            {
                // The child search covers only the parent's subtree, so a row with the same ID
                // elsewhere is not found.
                parentTreeNode = GetNodeFromINodeRowData(parentID);
                treeNode = GetNodeFromINodeRowData(parentTreeNode.Nodes, ID);

                if (treeNode != null)
                {
                    return treeNode.Tag as INodeRowData;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        public void UpdateNodeData(INodeRowData rowNodeData)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(rowNodeData);

                // Only the columns present in Items are rewritten; other cells keep their values,
                // and cells for columns new to the node are appended. The Tag is replaced
                // afterwards with the passed object.
                foreach (INodeData nodeData in rowNodeData.Items)
                {
                    //Select the Column Type. Assume that any front end will share columns across maximum
                    SetNodeValue(treeNode, nodeData.ColumnName, nodeData, rowNodeData);
                }
                treeNode.Tag = rowNodeData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateNodeData(INodeRowData rowNodeData, INodeRowData parentNodeData)
        {
            try
            {
                DevComponents.AdvTree.Node parentTreeNode = GetNodeFromINodeRowData(parentNodeData);
                // Limits the search to the parent's subtree, as the two-ID GetTreeNodeData does.
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(parentTreeNode.Nodes, rowNodeData.ID);

                foreach (INodeData nodeData in rowNodeData.Items)
                {
                    //Select the Column Type. Assume that any front end will share columns across maximum
                    SetNodeValue(treeNode, nodeData.ColumnName, nodeData, rowNodeData);
                }
                treeNode.Tag = rowNodeData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void HideNode(INodeRowData nodeData, bool bHide)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData);
                treeNode.Visible = bHide;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ClearTreeData()
        {
            try
            {
                // Only nodes are removed; columns and the stored column list stay, so rows can be
                // added again without calling PopulateColumn.
                Nodes.Clear();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetImage(string ID, string columnName, Image imageData)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                // Goes through the single-value writer, so the image is stored only when the
                // column's type is Image; a text column would show its ToString instead.
                SetNodeValue(treeNode, columnName, imageData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetRowData(string ID, string columnName, object data)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(ID);
                // The column type decides how the object is read: a bool or CheckState for
                // checkbox columns, an Image for image columns, and text for the rest.
                SetNodeValue(treeNode, columnName, data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetCheckBoxImage(Image imageData, INodeRowData nodeData, string columnName)
        {
            try
            {
                DevComponents.AdvTree.Node treeNode = GetNodeFromINodeRowData(nodeData.ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetColumnAttributes(List<IColumnSetting> columnSettings)
        {
            DevComponents.AdvTree.ColumnHeader columnHeader = null;

            try
            {
                foreach (IColumnSetting columnSetting in columnSettings)
                {
                    // Matched by column Name; settings for unknown names are ignored, and no
                    // minimum width is enforced.
                    columnHeader = CheckIfColumnNameExists(columnSetting.ColumnName);

                    if (columnHeader != null)
                    {
                        columnHeader.Width.Absolute = columnSetting.Width;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetColumnAttributes(List<IColumnSetting> columnSettingList)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader columnHeader = null;

                foreach (IColumnSetting columnSetting in columnSettingList)
                {
                    // Widths are written back into the caller's setting objects, so every name in
                    // the list has to exist as a header Name.
                    columnHeader = CheckIfColumnNameExists(columnSetting.ColumnName);
                    columnSetting.Width = columnHeader.Width.Absolute;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetCheckBoxImage(Image checkedImage, Image uncheckedImage, Image intermediateImage)
        {
            try
            {
                // These images apply to every checkbox in the tree.
                this.CheckBoxImageChecked = checkedImage;
                this.CheckBoxImageIndeterminate = intermediateImage;
                this.CheckBoxImageUnChecked = uncheckedImage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int GetColumnWidth(string strColumnName)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader columnHeader = CheckIfColumnNameExists(strColumnName);
                if (columnHeader != null)
                {
                    return columnHeader.Width.Absolute;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // -1 signals that no header has that Name.
            return -1;
        }

        public int GetColumnWidth(int columnIndex)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader columnHeader = Columns[columnIndex];
                if (columnHeader != null)
                {
                    return columnHeader.Width.Absolute;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // -1 comes back only if the collection yields null at that index.
            return -1;
        }

        public void SetColumnWidth(string strColumnName, int columnWidth)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader columnHeader = CheckIfColumnNameExists(strColumnName);
                if (columnHeader != null)
                {
                    // Unlike the index overload, this makes no minimum width check.
                    columnHeader.Width.Absolute = columnWidth;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetColumnWidth(int columnIndex, int columnWidth)
        {
            try
            {
                DevComponents.AdvTree.ColumnHeader columnHeader = Columns[columnIndex];
                // The width is applied only when it is strictly greater than the column's minimum;
                // otherwise the call is ignored. Example: with MinimumWidth 40, a width of 40 is
                // ignored and 41 is applied.
                if ((columnHeader != null) && (Columns[columnIndex].MinimumWidth < columnWidth))
                {
                    columnHeader.Width.Absolute = columnWidth;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoveNode(INodeRowData nodeData)
        {
            DevComponents.AdvTree.Node treeNode = null;
            try
            {
                // An unknown row is ignored, and exceptions are written to the trace instead of
                // rethrown. Remove takes the node out of the tree together with its subtree.
                treeNode = GetNodeFromINodeRowData(nodeData);
                if (treeNode != null)
                {
                    treeNode.Remove();
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #region "Component Designer generated code"
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Name of the column for which empty tooltip text clears the node's tooltip in the
        /// row-item writer; it is compared with the column Name, not the HeaderName.
        /// </summary>
        private string colCustomStep = "CustomSteps";
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup that names the control and gives it a default size of 471 by 424 inside a
        /// suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TreeListViewControl
            // 
            this.Name = "TreeListViewControl";
            this.Size = new System.Drawing.Size(471, 424);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
