/*
 * Shows a modal dialog in which the user picks a period, a balance type, a set of funds and some
 * column-hiding options, and turns that choice into report parameter XML. The constructor builds a
 * tree from the data layer: fund types, then subtypes and funds with no subtype, then funds. Each
 * tree node is tagged "index:level:id". Load restores the saved choice from the incoming XML into
 * the tree, the combo boxes and the bound option boxes. Each user check in the tree updates the
 * fund ID list in ReportFunds and rebuilds two comma-separated strings, one for display and one
 * for restoring the tree later. OK validates the choice, writes period, balance type and options
 * into the shared ReportInfo, generates the XML and keeps its first element, which
 * GetReportParamsCreate returns.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.UI.Tabs;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Xml.Linq;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Drawing.Windows;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.CommonUI;

using Galdalin.TrialBalance.Reports.Resources;

namespace Galdalin.TrialBalance.Reports.UI
{
	/// <summary>
	/// Dialog for selecting the period, balance type and funds of the trial balance fund view.
	/// </summary>
	public class TBViewFundSelection : System.Windows.Forms.Form
	{
        #region "General Declare "
		/// <summary>
		/// Data access object. It is created and connected in the constructor and again in
		/// SetParameters. Every tree and combo query goes through it, so it must be connected
		/// before SetupControl or BindPeriod runs.
		/// </summary>
		private Galdalin.TrialBalance.Reports.Engine.Data.ReportsDAL _reportDAL;		
		/// <summary>
		/// Display text of the current selection, either "All" or node indexes joined by ", ". It
		/// is replaced with a new builder before each BuildFundIndex call because that method only
		/// appends to it.
		/// </summary>
		private StringBuilder mulptipleFundIndex;
		/// <summary>
		/// Machine-readable form of the selection, which SetFundTreeView parses back. It is "All"
		/// or entries "id;level" joined by ", ", where a subtype entry's id is "typeID|subtypeID".
		/// </summary>
		private StringBuilder selectedTreeViewList;		
		private List<TreeNode> visitedNode = new List<TreeNode>();
       
		private string _binderID;
		private string _lfrID;  
		private string _wpID;
		
		private string _rDefName; 
		private int _defaultGroupinglistIntID = -1;
		private int _viewIntID;
		private int _tbIntID;    
		public XElement _reportParamsList;

        private ReportInfo _fundParameter;  
        
		 
		/// <summary>
		/// Central state shared by every handler. Load fills it from the incoming XML, tree checks,
		/// data bindings and OK change its ReportFunds, and OK uses it to regenerate the parameter
		/// XML.
		/// </summary>
		private ReportInfo _reportInfo;
		/// <summary>
		/// Holds the parameter XML passed in. A successful OK replaces it with the first generated
		/// element, so until then GetReportParamsCreate returns the input unchanged.
		/// </summary>
		private XElement _reportParams;
		private List<int> _fundListSelected;
		
		/// <summary>
		/// When true, the Cancel button and the window's control box are turned off, so neither
		/// Escape nor the close box can dismiss the dialog.
		/// </summary>
		bool _isLimitExceeded;
        #endregion
        #region "Declaring controls"
        private System.ComponentModel.IContainer components;
        private Graphics g;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
        private Galdalin.TrialBalance.Reports.UI.Tabs.TriStateTreeView tvFunds;
		private System.Windows.Forms.Button btnExpandAll;
		private System.Windows.Forms.Button btnCollapseAll;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnDeselectAll;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbxBalanceType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmbxPeriod;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.CheckBox ckbxHideAllFunds;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox ckbxHideSubtypeTypetotalNoFunds;
		private System.Windows.Forms.CheckBox ckbxHideTypeTotal;
		private System.Windows.Forms.CheckBox ckbxHideSubTypeTotal;
		private System.Windows.Forms.CheckBox ckbxHideEmptyFunds;
		private System.Windows.Forms.Panel panel3;
		
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblOptionLine;
		private System.Windows.Forms.Label lblBalanceLine;
		private System.Windows.Forms.Label lblFundsLine;
        #endregion

        #region "Constructors"


        /// <summary>
        /// Initializes a new instance of the <see cref="TBViewFundSelection"/> class.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="lfrGuid">The LFR GUID.</param>
        /// <param name="wpGuid">The workpaper GUID.</param>
        /// <param name="viewID">The view ID.</param>
        /// <param name="newReportParams">The new report parameters.</param>
        /// <param name="tbIntID">The tb int ID.</param>
        /// <param name="reportDefName">Name of the report def.</param>
        /// <param name="isLimitExceeded">if set to <c>true</c> [is limit exceeded].</param>
        public TBViewFundSelection(string binderGuid, string lfrGuid, string wpGuid, int viewID, XElement newReportParams, int tbIntID, string reportDefName, bool isLimitExceeded)
		{
			try
			{
				// InitializeComponent must run first, because SetupControl fills tvFunds and
				// EnableDisableCloseAndEscape touches btnCancel; both would otherwise work on null
				// controls.
				InitializeComponent();
				InitializeControls();


                // The DAL is connected here because SetupControl queries fund data during
                // construction, not on Load.
                _reportDAL = new ReportsDAL();
                _reportDAL.Connect();

                _reportParams = newReportParams;

                _tbIntID = tbIntID;

                _lfrID = lfrGuid;
                _wpID = wpGuid;
                _binderID = binderGuid;
                _viewIntID = viewID;
               
                _rDefName = reportDefName;                

                // ReportInfo is built here from the binder, lfr and report definition name; it
                // receives its saved values only later, when Load calls SetXML.
                _reportInfo = new ReportInfo(_binderID, _lfrID, _rDefName, WorkpaperTypeInFund.TB); 
                
                // Builds the whole fund tree now, so that Load can restore saved checks onto nodes
                // that already exist.
                SetupControl(tbIntID);
				 
                SetUpFundInfo();
               
                // Assigned just before EnableDisableCloseAndEscape, which reads it; moving it
                // after that call would leave Cancel enabled.
                _isLimitExceeded = isLimitExceeded;

                EnableDisableCloseAndEscape();
			}
			catch (Exception ex)
			{
				throw;
			}
		}

        #endregion

        /// <summary>
        /// Enables the disable close and escape.
        /// 
        /// If limit is exceeded, the user wont be able to close or
        /// press escape key
        /// </summary>
        private void EnableDisableCloseAndEscape()
        {
            try
            {
                // ProcessCmdKey also checks btnCancel.Enabled before honouring Escape, so this one
                // flag locks both the button and the key.
                this.btnCancel.Enabled = !_isLimitExceeded;
                this.ControlBox = !_isLimitExceeded;
                
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Sets up fund info.
        /// </summary>
        private void SetUpFundInfo()
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Convert.ToInt16 throws OverflowException for a view ID outside -32768 to
                        // 32767; the catch below only traces it, and ViewIntID keeps whatever
                        // value ReportInfo already held.
                        _reportInfo.ReportFormatColumns.ViewIntID = Convert.ToInt16(_viewIntID);                       

                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);                       
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Handles the Load event of the TBViewFundSelection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TBViewFundSelection_Load(object sender, System.EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // Load runs in this order: restore saved parameters into _reportInfo,
                        // re-check tree nodes from them, recompute the selection strings, then
                        // bind the combos and option boxes.
                        _reportInfo.SetXML(_reportParams);

                        if (!string.IsNullOrEmpty(_reportInfo.ReportFunds.SelectedTreeViewData))
                        {
                            // Setting Checked from code raises AfterCheck with
                            // TreeViewAction.Unknown, which tvFunds_AfterCheck ignores, so
                            // restoring the checks does not rebuild the selection strings on its
                            // own.
                            SetFundTreeView(_reportInfo.ReportFunds.SelectedTreeViewData);
                        }

                        // Recomputes DisplayFundIndex and SelectedTreeViewData from the tree as it
                        // is now checked, which is why this call follows SetFundTreeView.
                        ResetData();

                        // The period is selected before the balance type because changing the
                        // period fires cmbxPeriod_SelectedIndexChanged, which rebinds
                        // cmbxBalanceType to that period's balance types; the saved balance type
                        // is then looked up in the right list.
                        BindPeriod();
                        // SelectedValue is compared against ListItem.ID strings, so the numeric
                        // IDs are converted with ToString before matching.
                        cmbxPeriod.SelectedValue = _reportInfo.ReportFunds.PeriodId.ToString();
                        cmbxBalanceType.SelectedValue =_reportInfo.ReportFunds.BalanceType.ToString();
                        cmbxPeriod.Focus();

                        // Binding comes after the combos. ckbxHideAllFunds is bound first; if the
                        // value it receives is checked, its CheckedChanged handler clears and
                        // disables the other four options before they are bound.
                        SetupOptions(_reportInfo.ReportFunds);

                        
                        this.Icon = GlobalResources.MainIcon;

                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

		/// <summary>
		/// Starts both builders empty, walks the tree from its root and stores both results in
		/// ReportFunds; the select-all, deselect-all and AfterCheck handlers repeat the same steps.
		/// </summary>
		private void ResetData()
		{
			try
			{
                using (new FunctionTimer())
                {
                    mulptipleFundIndex = new StringBuilder();
                    selectedTreeViewList = new StringBuilder();

                    BuildFundIndex(tvFunds.Nodes[0]);

                    _reportInfo.ReportFunds.DisplayFundIndex = mulptipleFundIndex.ToString();
                    _reportInfo.ReportFunds.SelectedTreeViewData = selectedTreeViewList.ToString();
                }
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Binds each option box's CheckState two ways to the matching FundsInfo property; a null
		/// FundsInfo leaves the boxes unbound. Adding a second binding to the same control property
		/// throws, so this runs once per dialog.
		/// </summary>
		private void SetupOptions(FundsInfo fundsInfo)
		{
			try
			{
				if (fundsInfo != null)
				{
					ckbxHideAllFunds.DataBindings.Add("CheckState", fundsInfo, "HideAllFunds");
					ckbxHideEmptyFunds.DataBindings.Add("CheckState", fundsInfo, "HideFundsWithNoAccount");
					ckbxHideSubTypeTotal.DataBindings.Add("CheckState", fundsInfo, "HideSubTypeTotalColumns");
					ckbxHideTypeTotal.DataBindings.Add("CheckState", fundsInfo, "HideTypeTotalColumns");
					ckbxHideSubtypeTypetotalNoFunds.DataBindings.Add("CheckState", fundsInfo, "HideTotalColumnsWithNoAccount");
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the fund tree view.
		/// </summary>
		/// <param name="fundSelectedIndex">Index of the fund selected.</param>
		public void SetFundTreeView(string fundSelectedIndex)
		{
			// Reverses BuildFundIndex. For "5;1, 5|7;2, 12;3" it checks fund type ID 5 and skips
			// that type's children, checks subtype 7 only when it sits under type 5, and checks
			// fund 12 whether it hangs directly under a type or under a subtype. The part before
			// ';' is trimmed because entries are joined with ", ".
			try
			{
                using (new FunctionTimer(fundSelectedIndex))
                {
                    // The literal "All" stands for the whole tree, and only the root node is
                    // checked for it.
                    if (fundSelectedIndex == "All")
                    {
                        this.tvFunds.Nodes[0].Checked = true;
                    }
                    else
                    {
                        foreach (TreeNode fundTypeTreeNode in this.tvFunds.Nodes[0].Nodes)
                        {
                            // A type entry has level 1, and its ID must equal the type node's
                            // third Tag field. A match checks the type, and continue skips
                            // searching its children.
                            if (fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "1" && param.Split(';')[0].Trim() == fundTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null)
                            {
                                fundTypeTreeNode.Checked = true;
                                continue;
                            }

                            foreach (TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes)
                            {
                                // A level-2 child is a subtype. Its entry is "typeID|subtypeID",
                                // so the same subtype ID under a different type does not match.
                                if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "2" && fundSelectedIndex.Split(',').Where(
                                    param => param.Split(';')[1] == "2" && param.Split(';')[0].Trim() == fundTypeTreeNode.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null)
                                {
                                    fundSubTypeTreeNode.Checked = true;
                                    continue;
                                }
                                else if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3" && fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "3" && param.Split(';')[0].Trim() == fundSubTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null)
                                {
                                    // A level-3 child at this depth is a fund attached directly to
                                    // the type, added by ProcessFund with subtype -1.
                                    fundSubTypeTreeNode.Checked = true;
                                    continue;
                                }

                                // When neither test matched, the child's own children are searched
                                // as funds; a direct fund has no children, so this loop does
                                // nothing for it.
                                foreach (TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes)
                                {
                                    if (fundTreeNode.Tag.ToString().Split(':')[1] == "3" && fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "3" && param.Split(';')[0].Trim() == fundTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null)
                                    {
                                        fundTreeNode.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the parameters.
		/// </summary>
		/// <param name="bid">The bid.</param>
		/// <param name="defaultGroupinglistIntID">The default groupinglist int ID.</param>
		/// <param name="viewIntID">The view int ID.</param>
		/// <param name="tbIntID">The tb int ID.</param>
		/// <param name="fundParameterSelected">The fund parameter selected.</param>
		public void SetParameters(string bid, string lfrGuid, string wpGuid,int defaultGroupinglistIntID,short viewIntID, int tbIntID, FundsInfo fundParameterSelected)
		{
			// Replaces the IDs that later queries use and reconnects the DAL. The tree built in
			// the constructor is not rebuilt, while BindPeriod in Load will use the new tbIntID.
			try
			{
				_binderID = bid;
                _lfrID = lfrGuid;
                _wpID = wpGuid;

				_viewIntID = viewIntID; 
				_tbIntID = tbIntID;

				if (fundParameterSelected != null)
				{
					// A non-null selection supplies the fund ID list that ProcessNodes later adds
					// to and removes from; a null one keeps the current list.
					_fundListSelected = fundParameterSelected.ListFunds;
					_reportInfo.ReportFunds.ListFunds = _fundListSelected;
				}

				_defaultGroupinglistIntID = defaultGroupinglistIntID;

				_reportDAL = new ReportsDAL();
                _reportDAL.Connect();
				 
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void InitializeControls()
		{
			try
			{
				 
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Method to setup the TriStateTreeView
		/// </summary>
		public void SetupControl(long tbid)
		{
			// Rebuilds tvFunds: one root, one node per fund type, under each type its subtypes
			// with their funds, then that type's funds with no subtype. A failure is traced and
			// not rethrown, so the dialog can open with a partial tree.
			try
			{
                // Clearing first means a repeated call rebuilds the tree instead of adding a
                // second copy of every node.
                tvFunds.Nodes.Clear();

				TreeNode treeNodeAll = new TreeNode("All fund types, fund subtypes and funds");

                // The root starts with state image 0, which BuildFundIndex treats as not wholly
                // selected.
                treeNodeAll.StateImageIndex = 0;
				 
                DataTable resultTable = _reportDAL.GetFundType(tbid);

                string Index = string.Empty;
                TreeNode childNode = null;
     
                foreach(DataRow row in resultTable.Rows)
                {
                    Index = string.Empty;

                    // Example label: range 100 to 199, index A and description General give "100 -
                    // 199 A General".
                    Index = row["FundCharIDRangeStart"].ToString() +" - "+row["FundCharIDRangeEnd"].ToString();

                    Index = Index + " " + row["FundTypeIndex"].ToString() + " " + row["Description"].ToString();

                    childNode = new TreeNode(Index);
					
					// Tag is "index:level:id". Colons are removed from the index, so Split(':')
					// always yields three parts: [0] display index, [1] level (1 type, 2 subtype,
					// 3 fund), [2] database ID.
					childNode.Tag = row["FundTypeIndex"].ToString().Replace(":", string.Empty) + ":1:" + row["FundTypeIntID"].ToString();
					
					treeNodeAll.Nodes.Add(childNode);
					
					// Subtypes are added before the type's own funds, so subtype nodes come first
					// under each type. ProcessFund is then called with subtype -1, which places
					// its rows directly under the type node as level-3 children.
					ProcessFundSubType(tbid, Convert.ToInt32(row["FundTypeIntID"]), childNode);
					ProcessFund(tbid, Convert.ToInt32(row["FundTypeIntID"]), -1, childNode);
                }
									 				
				// The root is added after all its descendants are built, so the tree view receives
				// the full hierarchy in one Add.
				tvFunds.Nodes.Add(treeNodeAll);	

				tvFunds.ExpandAll();
								
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex); 
			}
		}

		private void BindPeriod()
		{
			try
			{
				 
                DataTable dtTable = _reportDAL.GetPriorPeriods(_tbIntID);
                
                //populate combo box using controls
				cmbxPeriod.Items.Clear();  
                
                // Each prior period row becomes a ListItem whose ID is PriorPeriodNo and whose
                // shown text is Abbreviation.
                List<ListItem> listItem = new System.Collections.Generic.List<ListItem>();
				ListItem item = null;

                foreach (DataRow row in dtTable.Rows)
				{
                    item = new ListItem(row["PriorPeriodNo"].ToString(), row["Abbreviation"].ToString()); 
					listItem.Add(item);
				}

                // Assigning DataSource can raise SelectedIndexChanged. BindBalanceType may
                // therefore already run here for the first period, before Load selects the saved
                // one.
                this.cmbxPeriod.DataSource = listItem;
                this.cmbxPeriod.DisplayMember = "Name"; // Required as we need to show Name to users by the item is being bind to list item type as source
                this.cmbxPeriod.ValueMember = "ID";
           
			}
			catch(Exception ex)
			{
				throw;
			}
		}



		private void BindBalanceType(string periodId)
		{
			try
			{
				 
                // periodId is the ID string of the chosen period ListItem; Convert.ToInt32 throws
                // FormatException if it is not numeric.
                DataTable dtTable = _reportDAL.GetbalanceTypes(_tbIntID, Convert.ToInt32(periodId));
                
                List<ListItem> listItem = new System.Collections.Generic.List<ListItem>();
                ListItem item = null;

                foreach (DataRow row in dtTable.Rows)
                {
                    // The value kept is BalanceTypePeriodMappingIntID, the same ID that
                    // btnOK_Click parses into ReportFunds.BalanceType.
                    item = new ListItem(Convert.ToString(row["BalanceTypePeriodMappingIntID"]), Convert.ToString(row["Abbreviation"]));
					listItem.Add(item);
				}

                // Replacing DataSource swaps the whole list on each period change, so no
                // Items.Clear is needed here.
                this.cmbxBalanceType.DataSource = listItem;
                this.cmbxBalanceType.DisplayMember = "Name"; // Required as we need to show Name to users by the item is being bind to list item type as source
                this.cmbxBalanceType.ValueMember = "ID";
			}
			catch(Exception ex)
			{
				throw;
			}
		}
		 

		private void ProcessFund(long tbid,int fundtypeid,int fundsubtypeid,TreeNode parentNode)
		{
			try
			{
                // Adds one leaf per fund row under parentNode. Each leaf is labelled "FundCharID
                // Description" and tagged with level 3 and FundIntID.
                DataTable dtTable = _reportDAL.GetAllFunds(tbid, fundtypeid, fundsubtypeid);
                
                 
                string Index = string.Empty;
                TreeNode childNode = null;

                foreach (DataRow row in dtTable.Rows)
                {
                    Index = string.Empty;
                    Index = row["FundCharID"].ToString() + " " + row["Description"].ToString();

					childNode = new TreeNode(Index);
					
					childNode.Tag = row["FundCharID"].ToString().Replace(":", string.Empty) + ":3:" + row["FundIntID"].ToString();

					parentNode.Nodes.Add(childNode);            
                }
			}
			catch(Exception ex)
			{
				throw;
			}
		}
		
		private void ProcessFundSubType(long tbid,int fundtypeid,TreeNode parentNode)
		{
			try
			{

                // Adds each subtype of the fund type as a level-2 node, then fills that node with
                // the subtype's funds.
                DataTable dtTable = _reportDAL.GetFundSubType(tbid, fundtypeid);
			
                string Index = string.Empty;
                TreeNode childNode = null;   
     
                foreach(DataRow row in dtTable.Rows)
				{
                    Index = string.Empty;
                    // Subtype labels use the same layout as type labels: range, index, then
                    // description.
                    Index = row["FundRangeStart"].ToString() + " - " + row["FundRangeEnd"].ToString();

                    Index = Index + " " + row["FundSubTypeIndex"].ToString() + " " + row["Description"].ToString();
                    childNode = new TreeNode(Index);
					
					childNode.Tag = row["FundSubTypeIndex"].ToString().Replace(":", string.Empty) + ":2:" + row["FundSubTypeIntID"].ToString();                  

                    parentNode.Nodes.Add(childNode);

                    ProcessFund(tbid, fundtypeid, Convert.ToInt32(row["FundSubTypeIntID"]), childNode);
				}
			}
			catch(Exception ex)
			{
				throw;
			}
		}
		 
		#region "Tree view expand and collapse node"
		private void btnExpandAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				 
                tvFunds.ExpandAll();
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		private void btnCollapseAll_Click(object sender, System.EventArgs e)
		{
			try
			{

                tvFunds.CollapseAll();
			}
			catch(Exception ex)
			{
				throw;
			}
		} 

		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Setting Checked from code gives AfterCheck an Unknown action, which
                // tvFunds_AfterCheck ignores, so this handler syncs the fund list and rebuilds the
                // strings itself.
                this.tvFunds.Nodes[0].Checked = true;
                // Walks every fund leaf and adds the checked ones to ListFunds, skipping IDs
                // already present.
                ProcessNodes(tvFunds.Nodes[0]);

                mulptipleFundIndex = new StringBuilder();
                selectedTreeViewList = new StringBuilder();

                BuildFundIndex(tvFunds.Nodes[0]);

                _reportInfo.ReportFunds.DisplayFundIndex = mulptipleFundIndex.ToString();
                _reportInfo.ReportFunds.SelectedTreeViewData = selectedTreeViewList.ToString();
			}
			catch (Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnDeselectAll_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Same steps as select all, except that ProcessNodes now removes the unchecked
                // fund IDs from ListFunds.
                this.tvFunds.Nodes[0].Checked = false;
                ProcessNodes(tvFunds.Nodes[0]);

                mulptipleFundIndex = new StringBuilder();
                selectedTreeViewList = new StringBuilder();


                BuildFundIndex(tvFunds.Nodes[0]);

                _reportInfo.ReportFunds.DisplayFundIndex = mulptipleFundIndex.ToString();
                _reportInfo.ReportFunds.SelectedTreeViewData = selectedTreeViewList.ToString();
			}
			catch (Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
				 
		 
		private void tvFunds_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				 
                // Only changes made by mouse or keyboard are processed. Checks set from code, such
                // as the ones SetFundTreeView restores, arrive as Unknown and do not trigger a
                // rebuild per node.
                if (e.Action != TreeViewAction.Unknown)//UnKnown is state changed
                {                 
                    mulptipleFundIndex = new StringBuilder();
                    selectedTreeViewList = new StringBuilder();

                    // Only the clicked node's subtree is synced into ListFunds, while the two
                    // strings are rebuilt from the whole tree.
                    ProcessNodes(e.Node);
                    visitedNode.Clear();
                    BuildFundIndex(tvFunds.Nodes[0]);

                    _reportInfo.ReportFunds.DisplayFundIndex = mulptipleFundIndex.ToString();
                    _reportInfo.ReportFunds.SelectedTreeViewData = selectedTreeViewList.ToString();
                }
			}
			catch (Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Syncs ReportFunds.ListFunds with the fund leaves under treeNode, or with treeNode itself
		/// when it has no children. A checked level-3 leaf adds its ID once; an unchecked one
		/// removes it. Level-1 or level-2 leaves, such as a subtype with no funds, are ignored, and
		/// a node with children is not examined itself, only its descendants.
		/// </summary>
		private void ProcessNodes(TreeNode treeNode)
		{
			try
			{
				 
                var fundId = -1;
                
				if (treeNode.Nodes.Count > 0)
				{
					foreach (TreeNode node in treeNode.Nodes)
					{
						if (node.Nodes.Count > 0)
						{
							ProcessNodes(node);
						}
						else
						{
                            // Split(':')[2] is the database ID; Convert.ToInt32 throws on a
                            // non-numeric value.
                            fundId = Convert.ToInt32(node.Tag.ToString().Split(':')[2]);
                            
                            if (fundId != -1)
                            {
                                if (node.Checked && node.Tag.ToString().Split(':')[1] == "3")
                                {//Adding in the funID only if it is a funID checked. And also not there already in the list
                                    if (!_reportInfo.ReportFunds.ListFunds.Contains(fundId))
                                    {
                                        _reportInfo.ReportFunds.ListFunds.Add(fundId);
                                    }
                                }
                                else if (node.Tag.ToString().Split(':')[1] == "3")
                                {
                                    // List.Remove on an ID that is not in the list returns false
                                    // and leaves the list unchanged.
                                    _reportInfo.ReportFunds.ListFunds.Remove(fundId);
                                }
                            }
						}
					}
				}
				else
				{
                    // The root never receives a Tag in SetupControl, so a childless root keeps
                    // fundId at -1 and is skipped.
                    if (treeNode.Tag != null)
                    {
                        fundId = Convert.ToInt32(treeNode.Tag.ToString().Split(':')[2]);
                    }
                    if (fundId != -1)
                    {
                        if (treeNode.Checked && treeNode.Tag.ToString().Split(':')[1] == "3")
                        {//Adding in the funID only if it is a funID checked. And also not there already in the list
                            if (!_reportInfo.ReportFunds.ListFunds.Contains(fundId))
                            {
                                _reportInfo.ReportFunds.ListFunds.Add(fundId);
                            }
                        }
                        else if (treeNode.Tag.ToString().Split(':')[1] == "3")
                        {
                            _reportInfo.ReportFunds.ListFunds.Remove(fundId);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Describes the tree's selection by appending to both builders and setting
		/// DisplayFundLevel. A node with StateImageIndex 1 counts as wholly selected: it is written
		/// once and its children are not visited, so the output lists the highest wholly selected
		/// nodes. Callers reset both builders first and copy their text into ReportFunds
		/// afterwards.
		/// </summary>
		private void BuildFundIndex(TreeNode treeNode)
		{
			try
			{
                // DisplayFundLevel then serves as a running state while types are scanned, and
                // stays empty when nothing is wholly selected; the builders then stay empty too,
                // which ValidateValues rejects.
                _reportInfo.ReportFunds.DisplayFundLevel = string.Empty;
                _reportInfo.ReportFunds.DisplayFundIndex = string.Empty;

                if (treeNode.StateImageIndex == 1)
                {
                    // When the whole tree is selected, both builders are replaced with "All",
                    // whatever they held before.
                    _reportInfo.ReportFunds.DisplayFundLevel = "All";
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
                            // Rules for the resulting level: "Fund Type" when only types are
                            // wholly selected, "Fund Subtype" when only subtypes are, "Fund" when
                            // only funds are, and "Multiple" once levels mix. For example, type 5
                            // followed by type 8 stays "Fund Type", but a subtype after them turns
                            // it into "Multiple".
                            if (_reportInfo.ReportFunds.DisplayFundLevel == "Fund" || _reportInfo.ReportFunds.DisplayFundLevel == "Fund Subtype" || _reportInfo.ReportFunds.DisplayFundLevel == "Multiple")
                            {
                                _reportInfo.ReportFunds.DisplayFundLevel = "Multiple";
                            }
                            else
                            {
                                _reportInfo.ReportFunds.DisplayFundLevel = "Fund Type";
                            }

                            // A type is written as "typeID;1" to the tree string and as its index
                            // to the display string; for example, type ID 5 with index 10 gives
                            // "5;1" and "10".
                            if (mulptipleFundIndex.ToString() == string.Empty)
                            {//First time : Can be 1 or more as multiple are selected
                                mulptipleFundIndex.Append(fundTypeTreeNode.Tag.ToString().Split(':')[0]);
                                selectedTreeViewList.Append(fundTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundTypeTreeNode.Tag.ToString().Split(':')[1]);//it has only ID;
                            }
                            else
                            {
                                mulptipleFundIndex.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[0]);

                                selectedTreeViewList.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundTypeTreeNode.Tag.ToString().Split(':')[1]);//it has only ID;
                            }
                        }
                        else
                        {
                            foreach (TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes)
                            {
                                if (fundSubTypeTreeNode.StateImageIndex == 1)
                                {
                                    // A level-3 node directly under a type is a fund with no
                                    // subtype, and it is written as "fundID;3" just like deeper
                                    // funds.
                                    if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3")//if it is fund it has at least 1
                                    {
                                        if (_reportInfo.ReportFunds.DisplayFundLevel == "Fund Subtype" || _reportInfo.ReportFunds.DisplayFundLevel == "Multiple")
                                        {
                                            _reportInfo.ReportFunds.DisplayFundLevel = "Multiple";
                                        }
                                        else
                                        {
                                            _reportInfo.ReportFunds.DisplayFundLevel = "Fund";
                                        }

                                        if (mulptipleFundIndex.ToString() == string.Empty)
                                        {//First time : Can be 1 or more as multiple are selected

                                            mulptipleFundIndex.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);

                                            selectedTreeViewList.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundSubTypeTreeNode.Tag.ToString().Split(':')[1]);
                                        }
                                        else
                                        {
                                            mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);

                                            selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundSubTypeTreeNode.Tag.ToString().Split(':')[1]);
                                        }

                                        continue;
                                    }

                                    // Otherwise the node is a subtype, and both strings pair it
                                    // with its parent type. Type ID 5 with subtype ID 7 gives
                                    // "5|7;2"; type index 10 with subtype index 20 gives "10|20".
                                    if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] != "3")
                                    {
                                        if (_reportInfo.ReportFunds.DisplayFundLevel == "Fund" || _reportInfo.ReportFunds.DisplayFundLevel == "Multiple" || _reportInfo.ReportFunds.DisplayFundLevel == "Fund Type")
                                        {
                                            _reportInfo.ReportFunds.DisplayFundLevel = "Multiple";
                                        }
                                        else
                                        {
                                            _reportInfo.ReportFunds.DisplayFundLevel = "Fund Subtype";
                                        }

                                        if (mulptipleFundIndex.ToString() == string.Empty)
                                        {//First time : Can be 1 or more as multiple are selected
                                            mulptipleFundIndex.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                            selectedTreeViewList.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundSubTypeTreeNode.Tag.ToString().Split(':')[1]);
                                        }
                                        else
                                        {
                                            mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);

                                            selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";" + fundSubTypeTreeNode.Tag.ToString().Split(':')[1]);
                                        }
                                    }
                                }
                                else
                                {
                                    // When the subtype is not wholly selected, only the wholly
                                    // selected funds under it are written, each as "fundID;3".
                                    foreach (TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes)
                                    {
                                        if (fundTreeNode.StateImageIndex == 1)
                                        {
                                            // A fund sets the level to "Fund" unless the level is
                                            // already "Multiple".
                                            if (fundTreeNode.Parent.Parent.StateImageIndex == 1 || fundTreeNode.Parent.StateImageIndex == 1 || _reportInfo.ReportFunds.DisplayFundLevel == "Multiple")
                                            {
                                                _reportInfo.ReportFunds.DisplayFundLevel = "Multiple";
                                            }
                                            else
                                            {
                                                _reportInfo.ReportFunds.DisplayFundLevel = "Fund";
                                            }

                                            if (mulptipleFundIndex.ToString() == string.Empty)
                                            {//First time : Can be 1 or more as multiple are selected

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
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Validates the choice, copies period, balance type and options into ReportFunds,
		/// generates the XML and closes with OK. A failed validation, an exceeded column limit or a
		/// caught exception leaves DialogResult not OK, so the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
                using (new FunctionTimer())
                {
                    try
                    {
                        GaldalinTrace.WriteLine("Validate user input");
                        if (!ValidateValues())
                        {
                            return;
                        }

                        GaldalinTrace.WriteLine("Update Existing Fund Report");

                        // Both combos are read through SelectedItem cast to ListItem, and each ID
                        // string is parsed with int.Parse.
                        _reportInfo.ReportFunds.PeriodId = int.Parse((cmbxPeriod.SelectedItem as ListItem).ID);

                        _reportInfo.ReportFunds.BalanceType = int.Parse((cmbxBalanceType.SelectedItem as ListItem).ID);

                        _fundParameter = _reportInfo;

                        _reportInfo.ReportFunds.fundsSelected = "true"; //If user is able to click OK button that means they have selected atleast one fund.
                        // Option states are copied from the boxes directly, so they are current
                        // even if the data bindings have not yet pushed the latest check state.
                        _reportInfo.ReportFunds.HideAllFunds = ckbxHideAllFunds.CheckState;
                        _reportInfo.ReportFunds.HideFundsWithNoAccount = ckbxHideEmptyFunds.CheckState;
                        _reportInfo.ReportFunds.HideSubTypeTotalColumns = ckbxHideSubTypeTotal.CheckState;
                        _reportInfo.ReportFunds.HideTypeTotalColumns = ckbxHideTypeTotal.CheckState;
                        _reportInfo.ReportFunds.HideTotalColumnsWithNoAccount = ckbxHideSubtypeTypetotalNoFunds.CheckState;

                        List<XElement> reportParams = _reportInfo.GetXML(false);

                        // With more than 2000 columns, the error message shows the count,
                        // DialogResult.None keeps the dialog open, and the user has to choose
                        // fewer funds or options.
                        if (_reportInfo.ReportColumnCount > 2000)
                        {
                            MessageBox.Show(string.Format(ResourceHelper.GetString("ERROR_COLUMN_LIMIT_EXCEEDS_TB"), _reportInfo.ReportColumnCount.ToString()), "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.DialogResult = DialogResult.None;
                            return;
                        }

                        //check the report params for rptdefName name if it is fund group or proportion change the report name attribute
                        string reportDefName = string.Empty;
                        // Each generated element gets a name attribute: "Fund Group Summary" when
                        // its rptdefnname parameter is "FUND GROUP SUMMARY VIEW", otherwise "Fund
                        // Sub-Group Summary". An element without that parameter reuses the value
                        // found in the previous element.
                        foreach (XElement reportParam in reportParams)
                        {
                            //get the report def name
                            XElement param = reportParam.Element("parameters").Elements("parameter").FirstOrDefault(pred => pred.Attribute("name").Value == "rptdefnname");
                            if (param != null)
                            {
                                reportDefName = param.Attribute("value").Value;
                            }
                            if (reportDefName == "FUND GROUP SUMMARY VIEW")
                                reportParam.Add(new XAttribute("name", "Fund Group Summary"));
                            else
                                reportParam.Add(new XAttribute("name", "Fund Sub-Group Summary"));
                        }

                        // Only the first element is kept; an empty list leaves _reportParams as
                        // the input XML.
                        if (reportParams.Count > 0)
                        {
                            _reportParams = reportParams[0];
                        }

                        // Setting DialogResult on a modal form closes it.
                        this.DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		 
		public XElement GetReportParamsCreate()
		{
            XElement returnXElement;
			try
			{
				// Until a successful OK this is still the XML passed to the constructor.
				returnXElement = _reportParams;
			}
			catch (Exception ex)
			{
				throw;
			}
            return returnXElement;
		}

		private void cmbxPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				 
                // Each period change rebinds the balance types for that period, which replaces the
                // previous balance list and its selection.
                BindBalanceType(((ListItem)cmbxPeriod.SelectedItem).ID);
			}
			catch (Exception ex)
			{
				throw;
			}
        }

        /// <summary>
        /// Gets the fund parameters for trial balance view.
        /// </summary>
        /// <returns></returns>
        public FundsInfo GetFundParametersForTBView()
        {
            FundsInfo returnFundParameter;
            try
            {
                // Returns the ReportFunds that tree checks, the option bindings and OK have
                // updated.
                returnFundParameter = _reportInfo.ReportFunds;
            }
            catch (Exception ex)
            {
                throw;
            }
            return returnFundParameter;
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {

            try
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        GaldalinTrace.WriteLine("Validate user input");
                        if (!ValidateValues())
                        {
                            return;
                        }

                        GaldalinTrace.WriteLine("Update Existing Fund Report");

                        _reportInfo.ReportFunds.PeriodId = int.Parse((cmbxPeriod.SelectedItem as ListItem).ID);

                        _reportInfo.ReportFunds.BalanceType = int.Parse((cmbxBalanceType.SelectedItem as ListItem).ID);

                        _fundParameter = _reportInfo;


                        List<XElement> reportParams = _reportInfo.GetXML(false);

                        //check the report params for rptdefName name if it is fund group or proportion change the report name attribute
                        string reportDefName = string.Empty;
                        foreach (XElement reportParam in reportParams)
                        {
                            //get the report def name
                            XElement param = reportParam.Element("parameters").Elements("parameter").FirstOrDefault(pred => pred.Attribute("name").Value == "rptdefnname");
                            if (param != null)
                            {
                                reportDefName = param.Attribute("value").Value;
                            }
                            if (reportDefName == "FUND GROUP SUMMARY VIEW")
                                reportParam.Add(new XAttribute("name", "Fund Group Summary"));
                            else
                                reportParam.Add(new XAttribute("name", "Fund Sub-Group Summary"));
                        }

                        if (reportParams.Count > 0)
                        {
                            _reportParams = reportParams[0];
                        }

                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

		private bool ValidateValues()
		{
            bool returnResult;
			try
			{
				// An empty SelectedTreeViewData means BuildFundIndex found no wholly selected
				// node, so there is nothing to report on.
				if (string.IsNullOrEmpty(_reportInfo.ReportFunds.SelectedTreeViewData))
				{
                    MessageBox.Show(ResourceHelper.GetString("ERROR_FUND_NOTSELECTED"), "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
					btnOK.Focus();
					return false;
				}
				 
                returnResult=true;
			}
			catch (Exception ex)
			{
				throw;
			}
            return returnResult;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
                try
                {
                    // Cancel does not roll back ReportFunds, which tree checks and bindings have
                    // already changed; only DialogResult marks the choice as not accepted.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
			catch (Exception ex)
			{
				throw;
			}
		}

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    // The help file path is built from the application folder, and any failure to
                    // show it is traced and reported rather than thrown.
                    string helpFile = WMManager.GetAppPath() + "\\Help\\eemain.htm";
                    HelpFileManager oHelp = new HelpFileManager(helpFile);
                    oHelp.ShowHTMLHelp(672, 0);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            
		}
		  
		#region "Capture F1 or Alt + H"
        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message"></see>, passed by reference, that represents the Win32 message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"></see> values that represents the key to process.</param>
        /// <returns>
        /// true if the character was processed by the control; otherwise, false.
        /// </returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
            bool returnResult;
			try
			{
				// F1 and Alt+H show a fixed message box rather than the help file that btnHelp
				// opens.
				if ((keyData == (Keys.Alt | Keys.H)) || (keyData == Keys.F1))
				{
					MessageBox.Show("Display Help Information.", "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                    return true;
				}
				else if (keyData == (Keys.Alt | Keys.F4))
				{
					 
                    // Alt+F4 cancels and closes even when _isLimitExceeded has turned Cancel off.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return true;
				}
				else if (keyData == Keys.Escape)
				{
					 
                        // Escape closes the dialog only while Cancel is enabled; otherwise it
                        // falls through to base.ProcessCmdKey.
                        if (this.btnCancel.Enabled == true)
                        {
                            this.DialogResult = DialogResult.Cancel;
                            this.Close();
                            return true;
                        }
				}
				else if (keyData == Keys.Enter)
				{
                    // Enter always runs the OK logic and is consumed, so it never reaches the
                    // focused control, such as the tree view or a combo box.
                    btnOK_Click(null, null);
                    return true;
				}
                returnResult = base.ProcessCmdKey(ref msg, keyData);
			}
			catch (Exception ex)
			{
				throw;
			}
            return returnResult;
		}
		#endregion
		 
		#region Windows Form Methods
		 
		#region Paint Events
		 		 
		private void TBViewFundSelection_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				 
                try
                {
                    // On every repaint the separator lines follow the panel widths, less 100 px; a
                    // 646 px panel1 gives 546 px lines.
                    lblBalanceLine.Size = new Size(this.panel1.Width - 100, 2);
                    lblFundsLine.Size = new Size(this.panel1.Width - 100, 2);
                    lblOptionLine.Size = new Size(this.panel4.Width - 100, 2);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblBalanceLine = new System.Windows.Forms.Label();
			this.lblFundsLine = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tvFunds = new Galdalin.TrialBalance.Reports.UI.Tabs.TriStateTreeView();
			this.btnExpandAll = new System.Windows.Forms.Button();
			this.btnCollapseAll = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnDeselectAll = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbxBalanceType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.cmbxPeriod = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnHelp = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.lblOptionLine = new System.Windows.Forms.Label();
			this.ckbxHideAllFunds = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.ckbxHideSubtypeTypetotalNoFunds = new System.Windows.Forms.CheckBox();
			this.ckbxHideTypeTotal = new System.Windows.Forms.CheckBox();
			this.ckbxHideSubTypeTotal = new System.Windows.Forms.CheckBox();
			this.ckbxHideEmptyFunds = new System.Windows.Forms.CheckBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.lblBalanceLine);
			this.panel1.Controls.Add(this.lblFundsLine);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.btnExpandAll);
			this.panel1.Controls.Add(this.btnCollapseAll);
			this.panel1.Controls.Add(this.btnSelectAll);
			this.panel1.Controls.Add(this.btnDeselectAll);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.cmbxBalanceType);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.cmbxPeriod);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Location = new System.Drawing.Point(-1, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(646, 415);
			this.panel1.TabIndex = 0;
			// 
			// lblBalanceLine
			// 
			this.lblBalanceLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblBalanceLine.Location = new System.Drawing.Point(60, 41);
			this.lblBalanceLine.Name = "lblBalanceLine";
			this.lblBalanceLine.Size = new System.Drawing.Size(580, 2);
			this.lblBalanceLine.TabIndex = 0;
			// 
			// lblFundsLine
			// 
			this.lblFundsLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFundsLine.Location = new System.Drawing.Point(50, 127);
			this.lblFundsLine.Name = "lblFundsLine";
			this.lblFundsLine.Size = new System.Drawing.Size(590, 2);
			this.lblFundsLine.TabIndex = 10;
			// 
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel2.Controls.Add(this.tvFunds);
			this.panel2.Location = new System.Drawing.Point(25, 165);
			this.panel2.MinimumSize = new System.Drawing.Size(0, 240);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(584, 244);
			this.panel2.TabIndex = 9;
			// 
			// tvFunds
			// 
			this.tvFunds.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvFunds.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tvFunds.Location = new System.Drawing.Point(0, 0);
			this.tvFunds.Name = "tvFunds";
			this.tvFunds.Size = new System.Drawing.Size(584, 244);
			this.tvFunds.TabIndex = 10;
			this.tvFunds.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFunds_AfterCheck);
			// 
			// btnExpandAll
			// 
			this.btnExpandAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnExpandAll.FlatAppearance.BorderSize = 0;
			this.btnExpandAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnExpandAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExpandAll.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.btnExpandAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnExpandAll.Image = Galdalin.TrialBalance.Reports.UI.Properties.Resources.expand_all;
			this.btnExpandAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExpandAll.Location = new System.Drawing.Point(186, 137);
			this.btnExpandAll.Name = "btnExpandAll";
			this.btnExpandAll.Size = new System.Drawing.Size(100, 27);
			this.btnExpandAll.TabIndex = 5;
			this.btnExpandAll.Text = "E&xpand All";
			this.btnExpandAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnExpandAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnExpandAll.UseVisualStyleBackColor = true;
			this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
			// 
			// btnCollapseAll
			// 
			this.btnCollapseAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCollapseAll.FlatAppearance.BorderSize = 0;
			this.btnCollapseAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCollapseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCollapseAll.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.btnCollapseAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCollapseAll.Image = Galdalin.TrialBalance.Reports.UI.Properties.Resources.collapse_all;
			this.btnCollapseAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCollapseAll.Location = new System.Drawing.Point(289, 137);
			this.btnCollapseAll.Name = "btnCollapseAll";
			this.btnCollapseAll.Size = new System.Drawing.Size(100, 27);
			this.btnCollapseAll.TabIndex = 6;
			this.btnCollapseAll.Text = "C&ollapse All";
			this.btnCollapseAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnCollapseAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCollapseAll.UseVisualStyleBackColor = true;
			this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnSelectAll.FlatAppearance.BorderSize = 0;
			this.btnSelectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectAll.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSelectAll.Image = Galdalin.TrialBalance.Reports.UI.Properties.Resources.select_all_16;
			this.btnSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSelectAll.Location = new System.Drawing.Point(392, 137);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(100, 27);
			this.btnSelectAll.TabIndex = 7;
			this.btnSelectAll.Text = "&Select All";
			this.btnSelectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnDeselectAll
			// 
			this.btnDeselectAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnDeselectAll.FlatAppearance.BorderSize = 0;
			this.btnDeselectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnDeselectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeselectAll.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.btnDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDeselectAll.Image = Galdalin.TrialBalance.Reports.UI.Properties.Resources.deselect_all_16;
			this.btnDeselectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDeselectAll.Location = new System.Drawing.Point(495, 137);
			this.btnDeselectAll.Name = "btnDeselectAll";
			this.btnDeselectAll.Size = new System.Drawing.Size(100, 27);
			this.btnDeselectAll.TabIndex = 8;
			this.btnDeselectAll.Text = "&Unselect All";
			this.btnDeselectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDeselectAll.UseVisualStyleBackColor = true;
			this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
			this.label3.Location = new System.Drawing.Point(9, 121);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(39, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "Funds";
			// 
			// cmbxBalanceType
			// 
			this.cmbxBalanceType.CausesValidation = false;
			this.cmbxBalanceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbxBalanceType.FormattingEnabled = true;
			this.cmbxBalanceType.Location = new System.Drawing.Point(126, 79);
			this.cmbxBalanceType.Name = "cmbxBalanceType";
			this.cmbxBalanceType.Size = new System.Drawing.Size(121, 21);
			this.cmbxBalanceType.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(123, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 15);
			this.label2.TabIndex = 3;
			this.label2.Text = "&Balance type:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
			this.label6.Location = new System.Drawing.Point(9, 35);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(50, 15);
			this.label6.TabIndex = 0;
			this.label6.Text = "Balance";
			// 
			// cmbxPeriod
			// 
			this.cmbxPeriod.BackColor = System.Drawing.SystemColors.Window;
			this.cmbxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbxPeriod.FormattingEnabled = true;
			this.cmbxPeriod.Location = new System.Drawing.Point(16, 79);
			this.cmbxPeriod.Name = "cmbxPeriod";
			this.cmbxPeriod.Size = new System.Drawing.Size(100, 21);
			this.cmbxPeriod.TabIndex = 2;
			this.cmbxPeriod.SelectedIndexChanged += new System.EventHandler(this.cmbxPeriod_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(13, 61);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Period:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
			this.label4.Location = new System.Drawing.Point(8, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(634, 25);
			this.label4.TabIndex = 0;
			this.label4.Text = "Select the period, balance type and funds to display in the fund worksheets of the trial balance";
			this.label4.UseCompatibleTextRendering = true;
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnHelp.BackgroundImage = Galdalin.TrialBalance.Reports.UI.Properties.Resources.help_16;
			this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnHelp.FlatAppearance.BorderSize = 0;
			this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.btnHelp.ForeColor = System.Drawing.SystemColors.MenuHighlight;
			this.btnHelp.Location = new System.Drawing.Point(608, 1);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(16, 16);
			this.btnHelp.TabIndex = 20;
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// panel4
			// 
			this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel4.Controls.Add(this.lblOptionLine);
			this.panel4.Controls.Add(this.ckbxHideAllFunds);
			this.panel4.Controls.Add(this.label7);
			this.panel4.Controls.Add(this.ckbxHideSubtypeTypetotalNoFunds);
			this.panel4.Controls.Add(this.ckbxHideTypeTotal);
			this.panel4.Controls.Add(this.ckbxHideSubTypeTotal);
			this.panel4.Controls.Add(this.ckbxHideEmptyFunds);
			this.panel4.Location = new System.Drawing.Point(0, 441);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(642, 142);
			this.panel4.TabIndex = 11;
			// 
			// lblOptionLine
			// 
			this.lblOptionLine.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblOptionLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblOptionLine.Location = new System.Drawing.Point(62, 17);
			this.lblOptionLine.Name = "lblOptionLine";
			this.lblOptionLine.Size = new System.Drawing.Size(570, 2);
			this.lblOptionLine.TabIndex = 0;
			// 
			// ckbxHideAllFunds
			// 
			this.ckbxHideAllFunds.AutoSize = true;
			this.ckbxHideAllFunds.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ckbxHideAllFunds.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckbxHideAllFunds.Location = new System.Drawing.Point(25, 37);
			this.ckbxHideAllFunds.Name = "ckbxHideAllFunds";
			this.ckbxHideAllFunds.Size = new System.Drawing.Size(99, 19);
			this.ckbxHideAllFunds.TabIndex = 12;
			this.ckbxHideAllFunds.Text = "Hi&de all funds";
			this.ckbxHideAllFunds.UseVisualStyleBackColor = true;
			this.ckbxHideAllFunds.CheckedChanged += new System.EventHandler(this.ckbxHideAllFunds_CheckedChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
			this.label7.Location = new System.Drawing.Point(9, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(50, 15);
			this.label7.TabIndex = 0;
			this.label7.Text = "Options";
			// 
			// ckbxHideSubtypeTypetotalNoFunds
			// 
			this.ckbxHideSubtypeTypetotalNoFunds.AutoSize = true;
			this.ckbxHideSubtypeTypetotalNoFunds.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ckbxHideSubtypeTypetotalNoFunds.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckbxHideSubtypeTypetotalNoFunds.Location = new System.Drawing.Point(258, 62);
			this.ckbxHideSubtypeTypetotalNoFunds.Name = "ckbxHideSubtypeTypetotalNoFunds";
			this.ckbxHideSubtypeTypetotalNoFunds.Size = new System.Drawing.Size(346, 19);
			this.ckbxHideSubtypeTypetotalNoFunds.TabIndex = 16;
			this.ckbxHideSubtypeTypetotalNoFunds.Text = "Hide subtype and type total &columns with no funds assigned";
			this.ckbxHideSubtypeTypetotalNoFunds.UseVisualStyleBackColor = true;
			// 
			// ckbxHideTypeTotal
			// 
			this.ckbxHideTypeTotal.AutoSize = true;
			this.ckbxHideTypeTotal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ckbxHideTypeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckbxHideTypeTotal.Location = new System.Drawing.Point(258, 37);
			this.ckbxHideTypeTotal.Name = "ckbxHideTypeTotal";
			this.ckbxHideTypeTotal.Size = new System.Drawing.Size(153, 19);
			this.ckbxHideTypeTotal.TabIndex = 15;
			this.ckbxHideTypeTotal.Text = "Hide &type total columns";
			this.ckbxHideTypeTotal.UseVisualStyleBackColor = true;
			// 
			// ckbxHideSubTypeTotal
			// 
			this.ckbxHideSubTypeTotal.AutoSize = true;
			this.ckbxHideSubTypeTotal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ckbxHideSubTypeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckbxHideSubTypeTotal.Location = new System.Drawing.Point(25, 87);
			this.ckbxHideSubTypeTotal.Name = "ckbxHideSubTypeTotal";
			this.ckbxHideSubTypeTotal.Size = new System.Drawing.Size(172, 19);
			this.ckbxHideSubTypeTotal.TabIndex = 14;
			this.ckbxHideSubTypeTotal.Text = "Hid&e subtype total columns";
			this.ckbxHideSubTypeTotal.UseVisualStyleBackColor = true;
			// 
			// ckbxHideEmptyFunds
			// 
			this.ckbxHideEmptyFunds.AutoSize = true;
			this.ckbxHideEmptyFunds.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ckbxHideEmptyFunds.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckbxHideEmptyFunds.Location = new System.Drawing.Point(25, 62);
			this.ckbxHideEmptyFunds.Name = "ckbxHideEmptyFunds";
			this.ckbxHideEmptyFunds.Size = new System.Drawing.Size(227, 19);
			this.ckbxHideEmptyFunds.TabIndex = 13;
			this.ckbxHideEmptyFunds.Text = "Hide &funds with no accounts assigned";
			this.ckbxHideEmptyFunds.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.panel3.Controls.Add(this.btnOK);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 583);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(642, 63);
			this.panel3.TabIndex = 17;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.AutoSize = true;
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnOK.Location = new System.Drawing.Point(460, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.AutoSize = true;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnCancel.Location = new System.Drawing.Point(546, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// TBViewFundSelection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(642, 646);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnHelp);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(658, 684);
			this.Name = "TBViewFundSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Funds";
			this.Load += new System.EventHandler(this.TBViewFundSelection_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.TBViewFundSelection_Paint);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region "Check box Event to enable and disable other options"
		private void ckbxHideAllFunds_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				 
                try
                {
                    // Hiding all funds disables the four finer options, and unchecking it enables
                    // them again; in both cases they are reset to unchecked.
                    if (ckbxHideAllFunds.Checked)
                    {
                        EnableDisableOptionsCheckBox(false);
                    }
                    else
                    {
                        EnableDisableOptionsCheckBox(true);
                    }
                }
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
                    MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void EnableDisableOptionsCheckBox(bool isEnabled)
		{
			try
			{
				// Values are cleared both on the boxes and directly in FundsInfo, so the stored
				// options agree even before the bindings push.
				ckbxHideEmptyFunds.CheckState = CheckState.Unchecked;
				ckbxHideSubTypeTotal.CheckState = CheckState.Unchecked;
				ckbxHideSubtypeTypetotalNoFunds.CheckState = CheckState.Unchecked;
				ckbxHideTypeTotal.CheckState = CheckState.Unchecked;
				_reportInfo.ReportFunds.HideFundsWithNoAccount = CheckState.Unchecked;
				_reportInfo.ReportFunds.HideSubTypeTotalColumns = CheckState.Unchecked;
				_reportInfo.ReportFunds.HideTypeTotalColumns = CheckState.Unchecked;
				_reportInfo.ReportFunds.HideTotalColumnsWithNoAccount = CheckState.Unchecked;

				ckbxHideEmptyFunds.Enabled = isEnabled;
				ckbxHideSubTypeTotal.Enabled = isEnabled;
				ckbxHideSubtypeTypetotalNoFunds.Enabled = isEnabled;
				ckbxHideTypeTotal.Enabled = isEnabled;
				  
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		#endregion
          
		#region "Dispose"
		protected override void Dispose( bool disposing )
		{
			try
			{
				 
                // Only a dispose call with disposing true releases the designer container;
                // base.Dispose runs in both cases.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		#endregion

		#region "ListItem"
		/// <summary>
		/// Combo box entry whose Name is shown (DisplayMember) and whose ID string is the selected
		/// value (ValueMember); ToString also returns Name.
		/// </summary>
		private class ListItem
		{
            private string id = string.Empty;
            private string name = string.Empty;

            public ListItem(string sid, string sname)
            {
                try
                {
                    //we will have ID from DAL
                    id = sid;
                    //we will have name form DAL
                    name = sname;
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
            public override string ToString()
            {
                string returnString;
                try
                {
                    returnString = name;
                }
                catch (Exception ex)
                {

                    throw;
                }
                return returnString;
            }
            /// <summary>
            /// Holds the database key as text; callers convert it with int.Parse or Convert.ToInt32
            /// when they need the number.
            /// </summary>
            public string ID
            {
                get
                {
                    string returnID;
                    try
                    {
                        returnID = id;
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }
                    return returnID;
                }
                set
                {
                    try
                    {
                        id = value;
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }
                }
            }
            public string Name
            {
                get
                {
                    string returnName;
                    try
                    {
                        returnName = name;
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }
                    return returnName;
                }
                set
                {
                    try
                    {
                        name = value;
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }
                }
            }
		}
        #endregion
	}
}
