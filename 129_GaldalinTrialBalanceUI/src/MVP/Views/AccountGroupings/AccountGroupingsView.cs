/*
 * Backs the account groupings screen: combo boxes pick the trial balance, grouping list, period
 * type and balance type, a tree shows groups, subgroups and accounts, and a grid lists unassigned
 * accounts. The view holds no business rules; its properties turn the presenter-facing interface
 * values into control state and back. Setters bind data tables or select values, and getters read
 * the current selection, returning -1 or an empty string when nothing is chosen. Selection getters
 * build fresh read-only lists from tree node tags or grid rows on every call. A combo's data
 * source must be assigned before its value setter, because each value setter does nothing while
 * the combo has no items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.Import;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.CommonCode;
using Galdalin.TrialBalance.Infrastructure.Constants;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.Models;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.UserControls;
using Galdalin.TrialBalance.UI.CommonUI;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BusinessLogicLayer;
using Galdalin.TrialBalance.BusinessLogicLayer.Office;
using Galdalin.TrialBalance.BusinessLogicLayer.Settings;
using Galdalin.CommonLibrary.CommonCode;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Import.ImportExportHelpers;
using ToolTip = System.Windows.Forms.ToolTip;
using Galdalin.CommonLibrary.Office;

using LanteLio;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    [Overall]
    public partial class AccountGroupingsView :AccountGroupingsView_Base, IAccountGroupingsView, IGenericBaseView<AccountGroupingsPresenter>
    {
        /// <summary>
        /// Passed with text id 1610 to Localizer.GetFormText to fetch the caption prefix that
        /// CalculateSumValue puts before the formatted total.
        /// </summary>
        private const int FormId = 1900;

        private Bitmap _folderBmp;
        private Bitmap _folderOpenBmp;
        private Bitmap _accountIcon;
        /// <summary>
        /// Each enabled bitmap has a disabled twin; the Enable methods below swap between the pair
        /// so a button's image always matches its Enabled state.
        /// </summary>
        private Bitmap _leftBitmap;
        private Bitmap _leftBitmapDisabled;
        private Icon  _mainIcon;
        private Bitmap _rightBitmap;
        private Bitmap _rightBitmapDisabled;
        /// <summary>
        /// The same table instance is bound to the grid and returned by
        /// UnassignedAccountsDataSource, so edits made through either side show up in both.
        /// </summary>
        private DataTable _unassignedAccountsDataTable;
        private Bitmap _promoteSubgroupBitmap;
        private Bitmap _promoteSubgroupBitmapDisabled;
        private Point? _unassignedAccountsGridDragStartPoint;
        private string[] visualControls;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip _mainToolTip;
        public System.Windows.Forms.ToolStripMenuItem _addGroupMenuItem;
        public System.Windows.Forms.ToolStripMenuItem _addSubGroupMenuItem;
        public System.Windows.Forms.ToolStripMenuItem _editMenuItem;
        public System.Windows.Forms.ToolStripMenuItem _deleteMenuItem;
        public System.Windows.Forms.ToolStripSeparator _toolTipSeperator;
        public System.Windows.Forms.ToolStripMenuItem _copyMenuItem;
        public System.Windows.Forms.ToolStripMenuItem _cutMenuItem;
        public System.Windows.Forms.ToolStripMenuItem _pasteMenuItem;
        public System.Windows.Forms.ContextMenuStrip _groupOptionsContextMenuStrip;
        public System.Windows.Forms.CheckBox _calculateSumCheckBox;
        public System.Windows.Forms.Button _closeButton;
        public System.Windows.Forms.Button _helpButton;
        public System.Windows.Forms.Button _addAccountsButton;
        public System.Windows.Forms.Button _collapseButton;
        public System.Windows.Forms.Button _expandButton;
        public System.Windows.Forms.Button _ungroupAccountsButton;
        public System.Windows.Forms.Button _promoteSubgroupButton;
        public System.Windows.Forms.Button _advanceClassificationsButton;
        public System.Windows.Forms.Label _treeViewLabel;
        public System.Windows.Forms.Label _ungroupedAccountCountLabel;
        private System.Windows.Forms.GroupBox _balancePeriodTypeFrame;
        private System.Windows.Forms.GroupBox _groupingGroupBox;
        private System.Windows.Forms.Button _optionsButton;
        /// <summary>
        /// Each node's Tag carries the domain object, an IGroup or an IAccount, and AllGroups,
        /// Groups and Accounts read it back by type test.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree _groupsUltraTree;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _trialBalanceCombo;
        internal Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _groupingListCombo;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _periodTypeCombo;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _balanceTypeCombo;
        private System.Windows.Forms.Label _filterGroupBox;
        private DevExpress.XtraGrid.GridControl UnassignedAccountsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView UnassignedAccountsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn Account;
        private DevExpress.XtraGrid.Columns.GridColumn Description;
        private System.Windows.Forms.Button _groupAccountsButton;
        private System.Windows.Forms.Button _manageTaxGroupsButton;
        private System.Windows.Forms.TableLayoutPanel DropdownTableLayoutPanel;
        private System.Windows.Forms.Panel TreeAndGridViewPanel;
        private System.Windows.Forms.TableLayoutPanel TreeAndGridViewTableLayoutPanel;
        private System.Windows.Forms.Panel UngroupedAccountsPanel;
        private System.Windows.Forms.Panel GroupUnGroupButtonsPanel;
        private System.Windows.Forms.Panel GroupedAccountsPanel;
        private System.Windows.Forms.Panel FooterPanel;

        /// <summary>
        /// Bitmaps and the icon are fetched from resources before the controls are built, so the
        /// Enable methods have images ready as soon as the buttons exist.
        /// </summary>
        public AccountGroupingsView()
        {
            _folderBmp = App.Resources.Resources.bmpFolder_bmp;
            _folderOpenBmp =App.Resources.Resources.bmpFolderOpen_bmp;
            _accountIcon = App.Resources.Resources.bmpNEW_bmp;
            _leftBitmap = App.Resources.Resources.move_left_button_24;
            _leftBitmapDisabled = App.Resources.Resources.move_left_button_disabled_24;
            _mainIcon = GlobalResources.MainIcon;
            _rightBitmap = App.Resources.Resources.move_right_button_24;
            _rightBitmapDisabled = App.Resources.Resources.move_right_button_disabled_24;
            _promoteSubgroupBitmap = App.Resources.Resources.promote_subgroup_24;
            _promoteSubgroupBitmapDisabled = App.Resources.Resources.promote_subgroup_disabled_24;

            visualControls = new[]
            {"components", "ToolTipMain", "sub_m1", "sub_m2", "sub_m4", "sub_m3", "sep", "Copy", "Cut", "Paste",
                    "MainMenu1", "txtDesFilter", "txtAccFilter", "FraFilter", "chkCalculateTotal",
                    "_cmdClose", "cmdHelp", "cbBC", "cbColumn", "FrameBal", "cmd_Advence", "cmbGroup", "cbTB", "frm_grouping",
                    "_groupsUltraTree", "cmdAddAcc", "cmb_Exp_None", "cmb_Exp_All", "ShiftLeft", "cmd_Up", "cmdEdit",
                    "ListView1", "ShiftRight", "Label1", "Frame1", "lblCount", "Ctx_mnuPopup",
                "commandButtonHelper1"
            };
            try
            {
                // Creates and lays out every control; an exception here is rethrown with its
                // original stack trace, so construction fails rather than leaving a half-built
                // form.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Gets the selected trial balance checker ID.
        /// </summary>
        /// <value>The selected trial balance checker ID.</value>
        public new string TrialBalanceGuid
        {
            get
            {
                try
                {
                    // SelectedValue is the combo's value member; the empty string is returned
                    // whenever no item is selected.
                    return _trialBalanceCombo.SelectedItem != null ? _trialBalanceCombo.SelectedValue.ToString() : string.Empty;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // With an empty combo the assignment is skipped silently. If the value matches
                    // no item, SelectedValue reads back as null and the first item is selected
                    // instead, so an unknown id still leaves a valid choice.
                    if (_trialBalanceCombo.Items.Count > 0)
                    {
                        _trialBalanceCombo.SelectedValue = value;
                        if (_trialBalanceCombo.SelectedValue == null)
                        {
                            _trialBalanceCombo.SelectedIndex = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the trial balance data source.
        /// </summary>
        /// <value>The trial balance data source.</value>
        public new DataTable TrialBalanceDataSource
        {
            get
            {
                try
                {
                    // The cast throws InvalidCastException if the combo is bound to anything other
                    // than a DataTable; a null data source returns null.
                    return (DataTable)_trialBalanceCombo.DataSource;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _trialBalanceCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }


        

        /// <summary>
        /// Gets the grouping list id.
        /// </summary>
        /// <value>The grouping list id.</value>
        public int GroupingListId
        {
            get
            {
                try
                {
                    // -1 means no selection; the selected value is converted with Convert.ToInt32,
                    // so a non-numeric value member would throw FormatException.
                    return _groupingListCombo.SelectedItem != null ? Convert.ToInt32(_groupingListCombo.SelectedValue) : -1;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // Same rule as TrialBalanceGuid: nothing happens on an empty list, and an
                    // unmatched id falls back to the first item.
                    if (_groupingListCombo.Items.Count > 0)
                    {
                        _groupingListCombo.SelectedValue = value;
                        if (_groupingListCombo.SelectedValue == null)
                        {
                            _groupingListCombo.SelectedIndex = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the grouping list text.
        /// </summary>
        /// <value>The grouping list text.</value>
        public string GroupingListText
        {
            get
            {
                try
                {
                    // Returns the displayed text of the combo rather than its value member.
                    return _groupingListCombo.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the grouping list data source.
        /// </summary>
        /// <value>The grouping list data source.</value>
        public DataTable GroupingListDataSource
        {
            get
            {
                try
                {
                    return (DataTable)_groupingListCombo.DataSource;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _groupingListCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public ReadOnlyCollection<IGroup> AllGroups
        {
            get
            {
                try
                {
                    // Reads only root nodes, so subgroups and accounts are excluded. A root whose
                    // Tag is not an IGroup yields a null entry. The result is a snapshot, and
                    // later changes to the tree do not update it.
                    return _groupsUltraTree.Nodes.Cast<UltraTreeNode>().Select(node => node.Tag as IGroup).ToList().AsReadOnly();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public ReadOnlyCollection<IGroup> AllSubgroups
        {
            get
            {
                try
                {
                    // Flattens one level: two groups holding 3 and 2 subgroups give 5 entries.
                    // Deeper levels inside those subgroups are not expanded.
                    return AllGroups.SelectMany(group => group.Subgroups).ToList().AsReadOnly();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public ReadOnlyCollection<IAccount> Accounts
        {
            get
            {
                try
                {
                    var accounts = new List<IAccount>();
                    // Keeps only selected nodes tagged with an IAccount, in SelectedNodes order;
                    // selected group nodes are skipped here and picked up by Groups instead.
                    foreach (UltraTreeNode node in _groupsUltraTree.SelectedNodes)
                    {
                        if (node.Tag is IAccount)
                        {
                            accounts.Add((IAccount)node.Tag);
                        }
                    }
                    return accounts.AsReadOnly();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public ReadOnlyCollection<IGroup> Groups
        {
            get
            {
                try
                {
                    var groups = new List<IGroup>();
                    // The counterpart of Accounts. A mixed selection is split, with group nodes
                    // landing here and account nodes there; no selection gives an empty list,
                    // never null.
                    foreach (UltraTreeNode node in _groupsUltraTree.SelectedNodes)
                    {
                        if (node.Tag is IGroup)
                        {
                            groups.Add((IGroup)node.Tag);
                        }
                    }
                    return groups.AsReadOnly();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public DataTable GroupsDataSource
        {
            set
            {
                try
                {
                    // The setter only hands the table to PopulateGroups, which builds the tree;
                    // there is no getter, so the table is not kept by this property.
                    PopulateGroups(value);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public ReadOnlyCollection<IAccount> UnassignedAccounts
        {
            get
            {
                try
                {
                    // GetSelectedRows returns row handles, GetDataRow maps each one to its
                    // DataRow, and each row is wrapped in a new Account. Every call therefore
                    // yields new objects, and an empty selection gives an empty list.
                    return UnassignedAccountsGridView.GetSelectedRows()
                        .Select(r => UnassignedAccountsGridView.GetDataRow(r))
                        .Select(dr => (IAccount)new Account(dr))
                        .ToList()
                        .AsReadOnly();
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public DataTable UnassignedAccountsDataSource
        {
            get
            {
                try
                {
                    // Returns the exact table bound to the grid, not a copy.
                    return _unassignedAccountsDataTable;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._unassignedAccountsDataTable = value;
                    // AcceptChanges marks every row Unchanged, so RowState afterwards reflects
                    // only edits made after binding. Because it is called on the value directly,
                    // the value must not be null.
                    this._unassignedAccountsDataTable.AcceptChanges();
                    // The count label is refreshed from the new table before the grid is rebound.
                    PopulateUnassignedAccountsCount();
                    UnassignedAccountsGrid.DataSource = this._unassignedAccountsDataTable;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the period.
        /// </summary>
        /// <value>The type of the period.</value>
        public string PeriodType
        {
            get
            {
                try
                {
                    if (_periodTypeCombo.SelectedItem != null)
                    {
                        // The raw value member still carries its leading characters at this point.
                        var val = _periodTypeCombo.SelectedValue.ToString();
                        // skip the three letters of the synch prefix and the 11 letters of the description prefix
                        // to select the evaluation period type 
                        if (val.Length > 14)
                        {
                            val = Microsoft.VisualBasic.Strings.Right(val, val.Length - 14);
                        }
                        return val;
                    }
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (_periodTypeCombo.Items.Count > 0)
                    {
                        // Matches against the full stored value, including the leading characters
                        // that the getter strips. A value read from the getter is found only if an
                        // item's full value equals it; otherwise the first item is selected.
                        _periodTypeCombo.SelectedValue = value;
                        if (_periodTypeCombo.SelectedValue == null)
                        {
                            _periodTypeCombo.SelectedIndex = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the period data source.
        /// </summary>
        /// <value>The type of the period data source.</value>
        public DataTable PeriodTypeDataSource
        {
            get
            {
                try
                {
                    return (DataTable)_periodTypeCombo.DataSource;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _periodTypeCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the balance type int id.
        /// </summary>
        /// <value>The balance type int id.</value>
        public int BalanceTypeIntId
        {
            get
            {
                try
                {
                    // -1 when nothing is selected, otherwise the selected value converted to int.
                    return _balanceTypeCombo.SelectedItem != null ? Convert.ToInt32(_balanceTypeCombo.SelectedValue) : -1;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (_balanceTypeCombo.Items.Count > 0)
                    {
                        // Unlike the other value setters, an unmatched id has no fallback to the
                        // first item, so the combo can be left with no selection.
                        _balanceTypeCombo.SelectedValue = value;
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the balance type data source.
        /// </summary>
        /// <value>The balance type data source.</value>
        public DataTable BalanceTypeDataSource
        {
            get
            {
                try
                {
                    // Same cast rule as the other data source getters: anything other than a
                    // DataTable or null throws.
                    return (DataTable)_balanceTypeCombo.DataSource;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _balanceTypeCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public bool CalculateSum
        {
            get
            {
                try
                {
                    // Only Checked counts; Indeterminate reads as false.
                    return _calculateSumCheckBox.CheckState == CheckState.Checked;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // Setting Checked to true puts CheckState to Checked, and false to Unchecked,
                    // so the getter reads back the value set here.
                    _calculateSumCheckBox.Checked = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// captions and formats the label
        /// </summary>
        public double CalculateSumValue
        {
            set
            {
                try
                {
                    // Negative totals show in parentheses with no minus sign. Zero and positive
                    // values take the plain branch. In an en-US culture, -1234.5 becomes prefix,
                    // currency symbol, then "(1,234.50)", and 1234.5 becomes "1,234.50".
                    if (value < 0)
                        _calculateSumCheckBox.Text = 
                        Localizer.GetFormText(FormId, 1610)
                        + Localizer.CurrencySymbol
                        + "(" + (-value).ToString("N", CultureInfo.CurrentCulture) + ")";
                    
                    else
                        _calculateSumCheckBox.Text = 
                            Localizer.GetFormText(FormId, 1610)
                            + Localizer.CurrencySymbol
                            + value.ToString("N", CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Enable/disable the Promote subgroup button
        /// </summary>
        public void EnablePromoteSubgroup(bool enable)
        {
            try
            {
                // Enabled and the background image change together so the icon always matches the
                // button's state.
                _promoteSubgroupButton.Enabled = enable;
                _promoteSubgroupButton.BackgroundImage = enable
                                                          ? _promoteSubgroupBitmap
                                                          : _promoteSubgroupBitmapDisabled;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Enable/disable the Group accounts button
        /// </summary>
        public void EnableGroupAccounts(bool enable)
        {
            try
            {
                _groupAccountsButton.Enabled = enable;
                // Uses the right-arrow pair of bitmaps.
                _groupAccountsButton.BackgroundImage = enable ? _rightBitmap : _rightBitmapDisabled;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Enable/disable the Ungroup accounts button
        /// </summary>
        public void EnableUngroupAccounts(bool enable)
        {
            try
            {
                _ungroupAccountsButton.Enabled = enable;
                // Uses the left-arrow pair, the mirror of EnableGroupAccounts.
                _ungroupAccountsButton.BackgroundImage = enable ? _leftBitmap : _leftBitmapDisabled;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
