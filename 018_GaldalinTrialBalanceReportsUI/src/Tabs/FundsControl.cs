/*
 * Lets the user pick which fund types, fund subtypes and funds a trial balance report covers, and
 * whether funds show as rows or columns. Every choice is written into the FundsInfo object passed
 * to the constructor. SetupControl must run first: it loads the three levels from ReportsDAL into
 * a tree under one root node, and the other tree methods read tvFunds.Nodes[0]. Each user check
 * runs ProcessNodes to keep FundsInfo.ListFunds in step with the checked funds, then
 * BuildFundIndex to rebuild the display index text, the selection level and a compact selection
 * string. SetFundTreeView reads that selection string back to restore checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Data;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    /// <summary>
    /// Node Tags use 'index:level:intId', with level 1 for a fund type, 2 for a fund subtype and 3
    /// for a fund. Colons are stripped from the index, so Split(':') yields the index at [0], the
    /// level at [1] and the int id at [2].
    /// </summary>
    public class FundsControl : UserControl
    {
        /// <summary>
        /// Set once by the constructor; when true, the Load handler restores the saved display
        /// options and locks them.
        /// </summary>
        private bool _EditMode = false;
        /// <summary>
        /// Shared with the caller; every handler writes the user's choices straight into it, so it
        /// always holds the current settings with no separate save step.
        /// </summary>
        private FundsInfo _fundsInfo = null;
        private ReportsDAL _reportDAL = null;
        List<TreeNode> visitedNode = new List<TreeNode>();

        /// <summary>
        /// Scratch builders for the display index text and the selection string. Callers of
        /// BuildFundIndex create fresh ones before each call and copy the results into _fundsInfo
        /// afterwards.
        /// </summary>
        private StringBuilder mulptipleFundIndex;
        private StringBuilder selectedTreeViewList;

        private IContainer components;
        private GroupBox gbxFundReportOptions;
        private Button btnExpandAll;
        private Button btnCollapseAll;
        private Button btnDeselectAll;
        private Button btnSelectAll;
        private Label label1;
        private RadioButton rbtnDisplayRows;
        private TriStateTreeView tvFunds;
        private CheckBox ckbxIncludeTotal;
        private RadioButton rbtnDisplayColumns;
        private CheckBox chkShowFundTotalOnly;

        public FundsControl(FundsInfo fundInfo, ReportsDAL reportDal, bool bEditMode)
        {
            // Must run before the handlers below are attached, since it creates the controls. The
            // designer handlers it wires are therefore called before the constructor's own
            // handlers on the same event.
            InitializeComponent();
            _EditMode = bEditMode;
            _fundsInfo = fundInfo;
            _reportDAL = reportDal;

            //Initialize events
            this.ckbxIncludeTotal.CheckedChanged += delegate (object o, EventArgs e)
            {
                _fundsInfo.IncludeTotal = this.ckbxIncludeTotal.CheckState;
            };

            // This box has two handlers. chkShowFundTotalOnly_CheckedChanged, added by
            // InitializeComponent, runs first. This one then copies the state into the
            // include-total box, which raises that box's handler and updates IncludeTotal as well.
            this.chkShowFundTotalOnly.CheckedChanged += delegate (object o, EventArgs e)
            {
                _fundsInfo.ShowFundTotalOnly = this.chkShowFundTotalOnly.CheckState;
                this.ckbxIncludeTotal.CheckState = this.chkShowFundTotalOnly.CheckState;

                // While combining is checked, the include-total box is held checked and disabled,
                // so the user can't clear it separately.
                if (this.chkShowFundTotalOnly.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    this.ckbxIncludeTotal.Enabled = false;
                }
                else
                {
                    this.ckbxIncludeTotal.Enabled = true;
                }

            };

            // DisplayFunds 1 means rows and 2 means columns. Checking rbtnDisplayRows here also
            // runs rbtnDisplayRows_CheckedChanged. Any other value, such as 0, leaves both radio
            // buttons unchecked and both boxes disabled.
            if (_fundsInfo.DisplayFunds == 1)
            {
                this.rbtnDisplayRows.Checked = true;
                this.ckbxIncludeTotal.Enabled = false;
                this.chkShowFundTotalOnly.Enabled = false;
            }
            else if (_fundsInfo.DisplayFunds == 2)
            {
                this.rbtnDisplayColumns.Checked = true;
                this.ckbxIncludeTotal.Enabled = true;
                this.chkShowFundTotalOnly.Enabled = true;
            }
            else
            {
                this.ckbxIncludeTotal.Enabled = false;
                this.chkShowFundTotalOnly.Enabled = false;
            }

            InitializeControls();
        }

        /// <summary>
        /// Raised when the combine-funds box changes. The sender is the box's new Checked value as
        /// a boxed bool, and the event args are null.
        /// </summary>
        public event EventHandler EventCombineSelectFunds;

        private void InitializeControls()
        {
            try
            {
                tvFunds.AfterCheck += new TreeViewEventHandler(tvFunds_AfterCheck);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// Adds one level-3 child per fund row under parentNode. For example, char id 'A:10' with
        /// int id 17 gives the label 'A:10 &lt;description&gt;' and the Tag 'A10:3:17'.
        /// </summary>
        private void ProcessFund(long tbid, Int32 fundtypeid, Int32 fundsubtypeid, TreeNode parentNode)
        {
            foreach (DataRow dataRow in _reportDAL.GetAllFunds(tbid, fundtypeid, fundsubtypeid).Rows)
            {
                var currentNode = new TreeNode(dataRow["FundCharID"] + " " + dataRow["Description"]);
                currentNode.Tag = dataRow["FundCharID"].ToString().Replace(":", string.Empty) + ":3:" + dataRow["FundIntID"];
                parentNode.Nodes.Add(currentNode);
            }
        }

        /// <summary>
        /// Adds a level-2 node per subtype, labelled 'rangeStart - rangeEnd index description'.
        /// Each node is filled with its funds before the next subtype row is read.
        /// </summary>
        private void ProcessFundSubType(long tbid, Int32 fundtypeid, TreeNode parentNode)
        {
            foreach (DataRow dataRowSubType in _reportDAL.GetFundSubType(tbid, fundtypeid).Rows)
            {
                string charSubTypeID = dataRowSubType["FundRangeStart"] + " - " + dataRowSubType["FundRangeEnd"];
                charSubTypeID = charSubTypeID + " " + dataRowSubType["FundSubTypeIndex"] + " " + dataRowSubType["Description"];

                TreeNode childSubTypeNode = new TreeNode(charSubTypeID);
                childSubTypeNode.Tag = dataRowSubType["FundSubTypeIndex"].ToString().Replace(":", string.Empty) + ":2:" + dataRowSubType["FundSubTypeIntID"];
                parentNode.Nodes.Add(childSubTypeNode);

                ProcessFund(tbid, fundtypeid, Convert.ToInt32(dataRowSubType["FundSubTypeIntID"]), childSubTypeNode);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree for trial balance tbid. It must run before the other tree
        /// methods, because they all index tvFunds.Nodes[0]. The root node has no Tag, so code that
        /// reads Tags starts one level below it.
        /// </summary>
        public void SetupControl(long tbid)
        {
            try
            {
                tvFunds.Nodes.Clear();
                TreeNode parentNode = new TreeNode("All fund types, fund subtypes and funds");
                parentNode.StateImageIndex = 0;

                DataTable fundType = _reportDAL.GetFundType(tbid);

                // With no fund types, the options fall back to rows with both total boxes cleared.
                // Checking rows also runs its handler, which sets DisplayFunds to 1.
                if (fundType.Rows.Count == 0)
                {
                    this.rbtnDisplayRows.Checked = true;
                    this.ckbxIncludeTotal.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    this.chkShowFundTotalOnly.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }

                foreach (DataRow dataRow in fundType.Rows)
                {
                    string fundTypeText = dataRow["FundCharIDRangeStart"] + " - "
                        + dataRow["FundCharIDRangeEnd"];
                    fundTypeText = fundTypeText + " " + dataRow["FundTypeIndex"] + " " + dataRow["Description"];

                    TreeNode childNode = new TreeNode(fundTypeText);
                    childNode.Tag = dataRow["FundTypeIndex"].ToString().Replace(":", string.Empty) + ":1:"
                        + dataRow["FundTypeIntID"];
                    parentNode.Nodes.Add(childNode);

                    // Subtypes and their funds are added first. Funds that belong to the type with
                    // no subtype are then fetched with subtype id -1, so they appear after the
                    // subtype nodes as direct children of the type.
                    ProcessFundSubType(tbid, Convert.ToInt32(dataRow["FundTypeIntID"]), childNode);
                    ProcessFund(tbid, Convert.ToInt32(dataRow["FundTypeIntID"]), -1, childNode);
                }

                // Add parent node
                tvFunds.Nodes.Add(parentNode);
                tvFunds.ExpandAll();

                // Set only when at least one fund type was added; it is never set to false here.
                if (tvFunds.Nodes[0].Nodes.Count > 0)
                {
                    _fundsInfo.TreeViewHasChildren = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// Walks the tree top-down and records each selection at the highest fully checked level,
        /// with StateImageIndex 1 read as fully checked. A checked type hides its children, and a
        /// checked subtype hides its funds. DisplayFundLevel starts empty. It becomes 'Fund Type',
        /// 'Fund Subtype' or 'Fund' for the first kind found, and 'Multiple' once a second kind
        /// appears. A root with state 1 gives 'All'.
        /// </summary>
        private void BuildFundIndex(TreeNode treeNode)
        {
            _fundsInfo.DisplayFundLevel = string.Empty;
            _fundsInfo.DisplayFundIndex = string.Empty;

            // The whole tree is selected, so both outputs are just 'All'. New builders are made
            // here, so any earlier content is dropped.
            if (treeNode.StateImageIndex == 1) //all
            {
                _fundsInfo.DisplayFundLevel = "All";
                mulptipleFundIndex = new StringBuilder();
                selectedTreeViewList = new StringBuilder();
                mulptipleFundIndex.Append("All");
                selectedTreeViewList.Append("All");
            }
            else
            {
                foreach (TreeNode fundTypeTreeNode in treeNode.Nodes)
                {
                    if (fundTypeTreeNode.StateImageIndex == 1)
                    {
                        if (_fundsInfo.DisplayFundLevel == "Fund"
                            || _fundsInfo.DisplayFundLevel == "Fund Subtype"
                            || _fundsInfo.DisplayFundLevel == "Multiple")
                        {
                            _fundsInfo.DisplayFundLevel = "Multiple";
                        }
                        else
                        {
                            _fundsInfo.DisplayFundLevel = "Fund Type";
                        }

                        // Entries are joined with ', '. For example, a checked type with index 10
                        // and int id 4, followed by fund 'A10' with int id 17, gives the index
                        // text '10, A10', the selection '4;1, 17;3' and the level 'Multiple'.
                        if (mulptipleFundIndex.ToString() == string.Empty)
                        {
                            mulptipleFundIndex.Append(fundTypeTreeNode.Tag.ToString().Split(':')[0]);
                            selectedTreeViewList.Append(fundTypeTreeNode.Tag.ToString().Split(':')[2] + ";1");
                        }
                        else
                        {
                            mulptipleFundIndex.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[0]);
                            selectedTreeViewList.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[2] + ";1");
                        }
                    }
                    else
                    {
                        foreach (TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes)
                        {
                            if (fundSubTypeTreeNode.StateImageIndex == 1)
                            {
                                // Level-3 children at this depth are funds attached straight to
                                // the type with no subtype.
                                if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3")
                                {
                                    if (_fundsInfo.DisplayFundLevel == "Fund Subtype" || _fundsInfo.DisplayFundLevel == "Multiple"
                                        || _fundsInfo.DisplayFundLevel == "Fund Type")
                                    {
                                        _fundsInfo.DisplayFundLevel = "Multiple";
                                    }
                                    else
                                    {
                                        _fundsInfo.DisplayFundLevel = "Fund";
                                    }

                                    if (mulptipleFundIndex.ToString() == string.Empty)
                                    {
                                        mulptipleFundIndex.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                        selectedTreeViewList.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                    }
                                    else
                                    {
                                        mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                        selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                    }
                                }
                                else
                                {
                                    if (_fundsInfo.DisplayFundLevel == "Fund" || _fundsInfo.DisplayFundLevel == "Multiple"
                                        || _fundsInfo.DisplayFundLevel == "Fund Type")
                                    {
                                        _fundsInfo.DisplayFundLevel = "Multiple";
                                    }
                                    else
                                    {
                                        _fundsInfo.DisplayFundLevel = "Fund Subtype";
                                    }

                                    if (mulptipleFundIndex.ToString() == string.Empty)
                                    {
                                        // A subtype entry pairs its parent type with itself:
                                        // 'typeIndex|subtypeIndex' in the text and
                                        // 'typeId|subtypeId;2' in the selection, e.g. '4|9;2'.
                                        // SetFundTreeView matches this same pair.
                                        mulptipleFundIndex.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                        selectedTreeViewList.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";2");
                                    }
                                    else
                                    {
                                        mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                        selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";2");
                                    }
                                }
                            }
                            else
                            {
                                // Only subtypes that are not fully checked reach here. A fund
                                // directly under a type has no children, so this loop does nothing
                                // for it.
                                foreach (TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes)
                                {
                                    if (fundTreeNode.StateImageIndex == 1)
                                    {
                                        // When the level is already 'Multiple', the fund is
                                        // appended here and continue skips the block below, so the
                                        // fund isn't appended twice.
                                        if (fundTreeNode.Parent.Parent.StateImageIndex == 1
                                            || fundTreeNode.Parent.StateImageIndex == 1
                                            || _fundsInfo.DisplayFundLevel == "Multiple")
                                        {
                                            _fundsInfo.DisplayFundLevel = "Multiple";

                                            if (mulptipleFundIndex.ToString() == string.Empty)
                                            {
                                                mulptipleFundIndex.Append(fundTreeNode.Tag.ToString().Split(':')[0]);
                                                selectedTreeViewList.Append(fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                            }
                                            else
                                            {
                                                mulptipleFundIndex.Append(", " + fundTreeNode.Tag.ToString().Split(':')[0]);
                                                selectedTreeViewList.Append(", " + fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                            }

                                            continue;
                                        }
                                    }

                                    // Otherwise, the first fund found makes the level 'Fund', and
                                    // a fund found after a type or subtype entry makes it
                                    // 'Multiple'.
                                    if (fundTreeNode.StateImageIndex == 1)
                                    {
                                        if (_fundsInfo.DisplayFundLevel == "Fund Subtype" || _fundsInfo.DisplayFundLevel == "Multiple"
                                            || _fundsInfo.DisplayFundLevel == "Fund Type")
                                        {
                                            _fundsInfo.DisplayFundLevel = "Multiple";
                                        }
                                        else
                                        {
                                            _fundsInfo.DisplayFundLevel = "Fund";
                                        }

                                        if (mulptipleFundIndex.ToString() == string.Empty)
                                        {
                                            mulptipleFundIndex.Append(fundTreeNode.Tag.ToString().Split(':')[0]);
                                            selectedTreeViewList.Append(fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                        }
                                        else
                                        {
                                            mulptipleFundIndex.Append(", " + fundTreeNode.Tag.ToString().Split(':')[0]);
                                            selectedTreeViewList.Append(", " + fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps _fundsInfo.ListFunds in step with the checked leaves under treeNode, recursing
        /// through any children. Only level-3 leaves count. A checked fund's int id is added once,
        /// with Contains preventing duplicates, and an unchecked fund's id is removed. Leaves at
        /// other levels, such as a subtype with no funds, are left alone, and an id of -1 is
        /// skipped.
        /// </summary>
        private void ProcessNodes(TreeNode treeNode)
        {
            Int32 intID = -1;
            if (treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode tnNode in treeNode.Nodes)
                {
                    if (tnNode.Nodes.Count > 0)
                    {
                        ProcessNodes(tnNode);
                    }
                    else
                    {
                        intID = Convert.ToInt32(tnNode.Tag.ToString().Split(':')[2]);
                        if (intID != -1)
                        {
                            if (tnNode.Checked == true && tnNode.Tag.ToString().Split(':')[1] == "3")
                            {
                                if (!_fundsInfo.ListFunds.Contains(intID))
                                {
                                    _fundsInfo.ListFunds.Add(intID);
                                }
                            }
                            else if (tnNode.Tag.ToString().Split(':')[1] == "3")
                            {
                                _fundsInfo.ListFunds.Remove(intID);
                            }
                        } // End of intID check
                    }
                }
            }
            else
            {
                // This is a childless node passed in directly. The null check covers the untagged
                // root when the tree has no fund types, leaving intID at -1 so nothing changes.
                if (treeNode.Tag != null)
                {
                    intID = Convert.ToInt32(treeNode.Tag.ToString().Split(':')[2]);
                }

                if (intID != -1)
                {
                    if (treeNode.Tag != null && treeNode.Checked == true && treeNode.Tag.ToString().Split(':')[1] == "3")
                    {
                        if (!_fundsInfo.ListFunds.Contains(intID))
                        {
                            _fundsInfo.ListFunds.Add(intID);
                        }
                    }
                    else if (treeNode.Tag != null && treeNode.Tag.ToString().Split(':')[1] == "3")
                    {
                        _fundsInfo.ListFunds.Remove(intID);
                    }
                }
            }
        }

        /// <summary>
        /// Setting Checked in code raises AfterCheck with TreeViewAction.Unknown, and those events
        /// are skipped here. Checks made by SetFundTreeView and by the Select All and Unselect All
        /// buttons therefore don't pass through this handler, which is why the buttons do this work
        /// themselves.
        /// </summary>
        private void tvFunds_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action != TreeViewAction.Unknown)
                {
                    mulptipleFundIndex = new StringBuilder();
                    selectedTreeViewList = new StringBuilder();

                    // Only the clicked node's subtree is walked to update ListFunds. The index
                    // strings are rebuilt from the whole tree, because they describe every
                    // selection at once.
                    ProcessNodes(e.Node);
                    BuildFundIndex(tvFunds.Nodes[0]);

                    _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
                    _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            tvFunds.ExpandAll();
        }

        private void btnCollapseAll_Click(object sender, EventArgs e)
        {
            tvFunds.CollapseAll();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting the root in code doesn't run tvFunds_AfterCheck, so the list and the
                // strings are rebuilt here. ProcessNodes reads each leaf's Checked state after the
                // root has been set.
                tvFunds.Nodes[0].Checked = true;
                ProcessNodes(tvFunds.Nodes[0]);
                mulptipleFundIndex = new StringBuilder();
                selectedTreeViewList = new StringBuilder();
                BuildFundIndex(tvFunds.Nodes[0]);
                _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
                _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                tvFunds.Nodes[0].Checked = false;
                // ListFunds is cleared directly rather than by walking the tree. The strings are
                // then rebuilt from the tree's state images.
                _fundsInfo.ListFunds.Clear();
                mulptipleFundIndex = new StringBuilder();
                selectedTreeViewList = new StringBuilder();
                BuildFundIndex(tvFunds.Nodes[0]);
                _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
                _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// In edit mode, the saved display options are shown but locked. Checking a radio button
        /// runs its handler, which clears both total boxes, so the saved box states must be
        /// restored after it. When ShowFundTotalOnly is Checked, its handler also forces the
        /// include-total box and IncludeTotal to Checked. Unlike the constructor, any DisplayFunds
        /// value other than 1 shows columns.
        /// </summary>
        private void FundsControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (_EditMode == true)
                {
                    if (_fundsInfo.DisplayFunds == 1)
                    {
                        this.rbtnDisplayRows.Checked = true;
                    }
                    else
                    {
                        this.rbtnDisplayColumns.Checked = true;
                    }

                    this.ckbxIncludeTotal.CheckState = _fundsInfo.IncludeTotal;
                    this.chkShowFundTotalOnly.CheckState = _fundsInfo.ShowFundTotalOnly;
                    
                    this.rbtnDisplayRows.Enabled = false;
                    this.rbtnDisplayColumns.Enabled = false;
                    this.ckbxIncludeTotal.Enabled = false;
                    this.chkShowFundTotalOnly.Enabled = false;
                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// CheckedChanged fires when this button is checked and also when it is unchecked.
        /// Switching to columns therefore passes through here too and clears both total boxes, and
        /// the columns handler does not restore them.
        /// </summary>
        private void rbtnDisplayRows_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                _fundsInfo.DisplayFunds = 1;
                this.ckbxIncludeTotal.CheckState = System.Windows.Forms.CheckState.Unchecked;
                this.chkShowFundTotalOnly.CheckState = System.Windows.Forms.CheckState.Unchecked;
                this.ckbxIncludeTotal.Enabled = false;
                this.chkShowFundTotalOnly.Enabled = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// Only re-enables the total boxes; their check states stay as they were left.
        /// </summary>
        private void rbtnDisplayColumns_CheckedChanged(object sender, EventArgs e)
        {
            _fundsInfo.DisplayFunds = 2;
            this.ckbxIncludeTotal.Enabled = true;
            this.chkShowFundTotalOnly.Enabled = true;
        }

        /// <summary>
        /// Restores checks from a SelectedTreeViewData string built by BuildFundIndex, e.g. '4;1,
        /// 4|9;2, 17;3'. Entries are split on ',', trimmed, and matched by int id and level. Empty
        /// input changes nothing, and 'All' checks the root. Each entry needs a ';', otherwise
        /// Split(';')[1] throws. These checks are made in code, so tvFunds_AfterCheck ignores them
        /// and _fundsInfo is not updated here.
        /// </summary>
        public void SetFundTreeView(string fundSelectedIndex)
        {
            if (fundSelectedIndex == string.Empty)
            {
                return;
            }

            if (fundSelectedIndex == "All")
            {
                tvFunds.Nodes[0].Checked = true;
            }
            else
            {
                // Set fund type tree view nodes
                foreach (TreeNode fundTypeTreeNode in tvFunds.Nodes[0].Nodes)
                {
                    // A matched type is checked as a whole and its children aren't examined, in
                    // the same way BuildFundIndex hides the children of a checked type.
                    if (fundSelectedIndex.Split(',').Where(param =>
                    (param.Split(';')[1] == "1" && param.Split(';')[0].Trim() == fundTypeTreeNode.Tag.ToString().Split(':')[2]))
                        .FirstOrDefault() != null)
                    {
                        fundTypeTreeNode.Checked = true;
                    }
                    else
                    {
                        // Children are either subtypes (level 2), matched by 'typeId|subtypeId',
                        // or funds attached straight to the type (level 3), matched by their own
                        // id. An unmatched subtype has its funds checked one by one.
                        foreach (TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes)
                        {
                            if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "2"
                                && fundSelectedIndex.Split(',').Where(param =>
                                (param.Split(';')[1] == "2" && param.Split(';')[0].Trim() ==
                                fundTypeTreeNode.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2]))
                                .FirstOrDefault() != null)
                            {
                                fundSubTypeTreeNode.Checked = true;
                            }
                            else if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3"
                                && fundSelectedIndex.Split(',').Where(param =>
                                (param.Split(';')[1] == "3" && param.Split(';')[0].Trim() ==
                                fundSubTypeTreeNode.Tag.ToString().Split(':')[2]))
                                .FirstOrDefault() != null)
                            {
                                fundSubTypeTreeNode.Checked = true;
                            }
                            else
                            {
                                // Set fund tree view nodes
                                foreach (TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes)
                                {
                                    // Only the funds of an unmatched subtype are checked
                                    // individually.
                                    if (fundTreeNode.Tag.ToString().Split(':')[1] == "3"
                                        && fundSelectedIndex.Split(',').Where(param =>
                        (param.Split(';')[1] == "3" && param.Split(';')[0].Trim() == fundTreeNode.Tag.ToString().Split(':')[2]))
                        .FirstOrDefault() != null)
                                    {
                                        fundTreeNode.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before the constructor's handler on the same box, so listeners are notified before
        /// _fundsInfo.ShowFundTotalOnly is updated.
        /// </summary>
        private void chkShowFundTotalOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (EventCombineSelectFunds != null)
            {
                EventCombineSelectFunds(chkShowFundTotalOnly.Checked, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The panel is a local variable, not a field. The CheckedChanged and
        /// Click handlers wired here are attached before the constructor's own handlers, and
        /// tvFunds.AfterCheck is attached later by InitializeControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbxFundReportOptions = new System.Windows.Forms.GroupBox();
            this.chkShowFundTotalOnly = new System.Windows.Forms.CheckBox();
            this.btnExpandAll = new System.Windows.Forms.Button();
            this.btnCollapseAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnDeselectAll = new System.Windows.Forms.Button();
            this.tvFunds = new TriStateTreeView();
            this.ckbxIncludeTotal = new System.Windows.Forms.CheckBox();
            this.rbtnDisplayColumns = new System.Windows.Forms.RadioButton();
            this.rbtnDisplayRows = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel _panelFundReportOptions = new System.Windows.Forms.Panel();
            _panelFundReportOptions.SuspendLayout();
            this.gbxFundReportOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panelFundReportOptions
            // 
            _panelFundReportOptions.Controls.Add(this.gbxFundReportOptions);
            _panelFundReportOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            _panelFundReportOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            _panelFundReportOptions.Location = new System.Drawing.Point(0, 0);
            _panelFundReportOptions.Name = "_panelFundReportOptions";
            _panelFundReportOptions.Size = new System.Drawing.Size(758, 506);
            _panelFundReportOptions.TabIndex = 1;
            // 
            // gbxFundReportOptions
            // 
            this.gbxFundReportOptions.Controls.Add(this.chkShowFundTotalOnly);
            this.gbxFundReportOptions.Controls.Add(this.btnExpandAll);
            this.gbxFundReportOptions.Controls.Add(this.btnCollapseAll);
            this.gbxFundReportOptions.Controls.Add(this.btnSelectAll);
            this.gbxFundReportOptions.Controls.Add(this.btnDeselectAll);
            this.gbxFundReportOptions.Controls.Add(this.tvFunds);
            this.gbxFundReportOptions.Controls.Add(this.ckbxIncludeTotal);
            this.gbxFundReportOptions.Controls.Add(this.rbtnDisplayColumns);
            this.gbxFundReportOptions.Controls.Add(this.rbtnDisplayRows);
            this.gbxFundReportOptions.Controls.Add(this.label1);
            this.gbxFundReportOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.gbxFundReportOptions.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.gbxFundReportOptions.Location = new System.Drawing.Point(10, 12);
            this.gbxFundReportOptions.Name = "gbxFundReportOptions";
            this.gbxFundReportOptions.Size = new System.Drawing.Size(671, 455);
            this.gbxFundReportOptions.TabIndex = 0;
            this.gbxFundReportOptions.TabStop = false;
            this.gbxFundReportOptions.Text = "Fund report options";
            // 
            // chkShowFundTotalOnly
            // 
            this.chkShowFundTotalOnly.AutoSize = true;
            this.chkShowFundTotalOnly.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.chkShowFundTotalOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowFundTotalOnly.Location = new System.Drawing.Point(35, 113);
            this.chkShowFundTotalOnly.Name = "chkShowFundTotalOnly";
            this.chkShowFundTotalOnly.Size = new System.Drawing.Size(256, 19);
            this.chkShowFundTotalOnly.TabIndex = 10;
            this.chkShowFundTotalOnly.Text = "Combine selected &funds into single column";
            this.chkShowFundTotalOnly.UseVisualStyleBackColor = true;
            this.chkShowFundTotalOnly.CheckedChanged += new System.EventHandler(this.chkShowFundTotalOnly_CheckedChanged);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.FlatAppearance.BorderSize = 0;
            this.btnExpandAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnExpandAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExpandAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExpandAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExpandAll.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.expand_all;
            this.btnExpandAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExpandAll.Location = new System.Drawing.Point(249, 139);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(100, 27);
            this.btnExpandAll.TabIndex = 5;
            this.btnExpandAll.Text = "E&xpand All";
            this.btnExpandAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExpandAll.UseVisualStyleBackColor = true;
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.FlatAppearance.BorderSize = 0;
            this.btnCollapseAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCollapseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseAll.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCollapseAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCollapseAll.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.collapse_all;
            this.btnCollapseAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCollapseAll.Location = new System.Drawing.Point(349, 139);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(100, 27);
            this.btnCollapseAll.TabIndex = 6;
            this.btnCollapseAll.Text = "C&ollapse All";
            this.btnCollapseAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCollapseAll.UseVisualStyleBackColor = true;
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.FlatAppearance.BorderSize = 0;
            this.btnSelectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectAll.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectAll.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.select_all_16;
            this.btnSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectAll.Location = new System.Drawing.Point(454, 139);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(100, 27);
            this.btnSelectAll.TabIndex = 7;
            this.btnSelectAll.Text = "&Select All";
            this.btnSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.FlatAppearance.BorderSize = 0;
            this.btnDeselectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnDeselectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeselectAll.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDeselectAll.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.deselect_all_16;
            this.btnDeselectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeselectAll.Location = new System.Drawing.Point(559, 139);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(100, 27);
            this.btnDeselectAll.TabIndex = 8;
            this.btnDeselectAll.Text = "&Unselect All";
            this.btnDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDeselectAll.UseVisualStyleBackColor = true;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // tvFunds
            // 
            this.tvFunds.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tvFunds.Location = new System.Drawing.Point(12, 171);
            this.tvFunds.Name = "tvFunds";
            this.tvFunds.Size = new System.Drawing.Size(647, 271);
            this.tvFunds.TabIndex = 9;
            // 
            // ckbxIncludeTotal
            // 
            this.ckbxIncludeTotal.AutoSize = true;
            this.ckbxIncludeTotal.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ckbxIncludeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckbxIncludeTotal.Location = new System.Drawing.Point(35, 89);
            this.ckbxIncludeTotal.Name = "ckbxIncludeTotal";
            this.ckbxIncludeTotal.Size = new System.Drawing.Size(259, 19);
            this.ckbxIncludeTotal.TabIndex = 4;
            this.ckbxIncludeTotal.Text = "&Include a total column for all funds in report";
            this.ckbxIncludeTotal.UseVisualStyleBackColor = true;
            // 
            // rbtnDisplayColumns
            // 
            this.rbtnDisplayColumns.AutoSize = true;
            this.rbtnDisplayColumns.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbtnDisplayColumns.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnDisplayColumns.Location = new System.Drawing.Point(12, 65);
            this.rbtnDisplayColumns.Name = "rbtnDisplayColumns";
            this.rbtnDisplayColumns.Size = new System.Drawing.Size(158, 19);
            this.rbtnDisplayColumns.TabIndex = 3;
            this.rbtnDisplayColumns.TabStop = true;
            this.rbtnDisplayColumns.Text = "Display funds in &columns";
            this.rbtnDisplayColumns.UseVisualStyleBackColor = true;
            this.rbtnDisplayColumns.CheckedChanged += new System.EventHandler(this.rbtnDisplayColumns_CheckedChanged);
            // 
            // rbtnDisplayRows
            // 
            this.rbtnDisplayRows.AutoSize = true;
            this.rbtnDisplayRows.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbtnDisplayRows.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnDisplayRows.Location = new System.Drawing.Point(12, 42);
            this.rbtnDisplayRows.Name = "rbtnDisplayRows";
            this.rbtnDisplayRows.Size = new System.Drawing.Size(137, 19);
            this.rbtnDisplayRows.TabIndex = 2;
            this.rbtnDisplayRows.TabStop = true;
            this.rbtnDisplayRows.Text = "Display funds in &rows";
            this.rbtnDisplayRows.UseVisualStyleBackColor = true;
            this.rbtnDisplayRows.CheckedChanged += new System.EventHandler(this.rbtnDisplayRows_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Display method for funds:";
            // 
            // FundsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(_panelFundReportOptions);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "FundsControl";
            this.Size = new System.Drawing.Size(758, 506);
            this.Load += new System.EventHandler(this.FundsControl_Load);
            _panelFundReportOptions.ResumeLayout(false);
            this.gbxFundReportOptions.ResumeLayout(false);
            this.gbxFundReportOptions.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
