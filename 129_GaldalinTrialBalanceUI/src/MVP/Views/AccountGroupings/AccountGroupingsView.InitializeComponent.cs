using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Infragistics.Win.UltraWinTree;
using Galdalin.TrialBalance.UI.UserControls;

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    // The designer half of the account groupings window, which the tree lacks (its fields stand in AccountGroupingsView.cs,
    // its handlers in the other halves, its captions in LoadLocale): creates the controls, lays them out plainly (the
    // lists on top, the unassigned accounts grid, the move buttons and the groups tree in the middle, the footer buttons
    // below) and wires each handler to the control its name gives. The tree's context menu items other than Add Group
    // have no handler of their own in the tree: they run the presenter's handlers that the tree's keys run (KeyDown).
    public partial class AccountGroupingsView
    {
        private void InitializeComponent()
        {
            components = new Container();
            _mainToolTip = new ToolTip(components);

            _addGroupMenuItem = new ToolStripMenuItem("Add Group");
            _addSubGroupMenuItem = new ToolStripMenuItem("Add Subgroup");
            _editMenuItem = new ToolStripMenuItem("Edit");
            _deleteMenuItem = new ToolStripMenuItem("Delete");
            _toolTipSeperator = new ToolStripSeparator();
            _copyMenuItem = new ToolStripMenuItem("Copy");
            _cutMenuItem = new ToolStripMenuItem("Cut");
            _pasteMenuItem = new ToolStripMenuItem("Paste");
            _groupOptionsContextMenuStrip = new ContextMenuStrip(components);
            _groupOptionsContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
                _addGroupMenuItem, _addSubGroupMenuItem, _editMenuItem, _deleteMenuItem, _toolTipSeperator, _copyMenuItem, _cutMenuItem, _pasteMenuItem
            });

            // The lists: trial balance and grouping list (with the options and tax groups buttons), period and balance type.
            _groupingGroupBox = new GroupBox { Dock = DockStyle.Fill };
            _trialBalanceCombo = new ComboBoxEx { Location = new Point(8, 18), Size = new Size(220, 21), DropDownStyle = ComboBoxStyle.DropDownList, ValueMember = "ID", DisplayMember = "Name" };
            _groupingListCombo = new ComboBoxEx { Location = new Point(236, 18), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, ValueMember = "UID", DisplayMember = "GrpName" };
            _optionsButton = new Button { Location = new Point(444, 17), Size = new Size(75, 23) };
            _manageTaxGroupsButton = new Button { Location = new Point(8, 44), Size = new Size(140, 23), Text = "Manage Tax Groups", Visible = false };
            _groupingGroupBox.Controls.AddRange(new Control[] { _trialBalanceCombo, _groupingListCombo, _optionsButton, _manageTaxGroupsButton });
            _balancePeriodTypeFrame = new GroupBox { Dock = DockStyle.Fill };
            _periodTypeCombo = new ComboBoxEx { Location = new Point(8, 18), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, ValueMember = "Description", DisplayMember = "Description" };
            _balanceTypeCombo = new ComboBoxEx { Location = new Point(8, 44), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, ValueMember = "ID", DisplayMember = "Name" };
            _balancePeriodTypeFrame.Controls.AddRange(new Control[] { _periodTypeCombo, _balanceTypeCombo });
            DropdownTableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Top, Height = 76, ColumnCount = 2, RowCount = 1 };
            DropdownTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            DropdownTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            DropdownTableLayoutPanel.Controls.Add(_groupingGroupBox, 0, 0);
            DropdownTableLayoutPanel.Controls.Add(_balancePeriodTypeFrame, 1, 0);

            // The accounts in no group: their caption, the grid (account number and description), their count.
            _filterGroupBox = new Label { Dock = DockStyle.Top, Height = 18 };
            UnassignedAccountsGrid = new GridControl { Dock = DockStyle.Fill };
            UnassignedAccountsGridView = new GridView();
            Account = new GridColumn { FieldName = "Account", Caption = "Account", Visible = true, VisibleIndex = 0 };
            Description = new GridColumn { FieldName = "Description", Caption = "Description", Visible = true, VisibleIndex = 1 };
            UnassignedAccountsGridView.Columns.AddRange(new[] { Account, Description });
            UnassignedAccountsGridView.OptionsBehavior.Editable = false;
            UnassignedAccountsGridView.OptionsSelection.MultiSelect = true;
            UnassignedAccountsGrid.MainView = UnassignedAccountsGridView;
            UnassignedAccountsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { UnassignedAccountsGridView });
            _ungroupedAccountCountLabel = new Label { Dock = DockStyle.Bottom, Height = 18 };
            UngroupedAccountsPanel = new Panel { Dock = DockStyle.Fill };
            UngroupedAccountsPanel.Controls.AddRange(new Control[] { UnassignedAccountsGrid, _filterGroupBox, _ungroupedAccountCountLabel });

            // The buttons that move accounts between the grid and the tree (their images are set as they are enabled).
            _groupAccountsButton = new Button { Location = new Point(6, 80), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Center };
            _ungroupAccountsButton = new Button { Location = new Point(6, 116), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Center };
            _promoteSubgroupButton = new Button { Location = new Point(6, 152), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Center };
            GroupUnGroupButtonsPanel = new Panel { Dock = DockStyle.Fill };
            GroupUnGroupButtonsPanel.Controls.AddRange(new Control[] { _groupAccountsButton, _ungroupAccountsButton, _promoteSubgroupButton });

            // The groups tree, with its caption and the expand and collapse buttons.
            _treeViewLabel = new Label { Location = new Point(0, 4), Size = new Size(200, 18) };
            _expandButton = new Button { Location = new Point(206, 0), Size = new Size(70, 23), Text = "Expand" };
            _collapseButton = new Button { Location = new Point(280, 0), Size = new Size(70, 23), Text = "Collapse" };
            var treeHeader = new Panel { Dock = DockStyle.Top, Height = 26 };
            treeHeader.Controls.AddRange(new Control[] { _treeViewLabel, _expandButton, _collapseButton });
            _groupsUltraTree = new UltraTree { Dock = DockStyle.Fill, AllowDrop = true, HideSelection = false };
            _groupsUltraTree.Override.SelectionType = SelectType.Extended;
            GroupedAccountsPanel = new Panel { Dock = DockStyle.Fill };
            GroupedAccountsPanel.Controls.AddRange(new Control[] { _groupsUltraTree, treeHeader });

            TreeAndGridViewTableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            TreeAndGridViewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            TreeAndGridViewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            TreeAndGridViewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            TreeAndGridViewTableLayoutPanel.Controls.Add(UngroupedAccountsPanel, 0, 0);
            TreeAndGridViewTableLayoutPanel.Controls.Add(GroupUnGroupButtonsPanel, 1, 0);
            TreeAndGridViewTableLayoutPanel.Controls.Add(GroupedAccountsPanel, 2, 0);
            TreeAndGridViewPanel = new Panel { Dock = DockStyle.Fill };
            TreeAndGridViewPanel.Controls.Add(TreeAndGridViewTableLayoutPanel);

            // The footer: the sum of the selection, add accounts, classifications, close and help.
            _calculateSumCheckBox = new CheckBox { Location = new Point(8, 10), Size = new Size(300, 20) };
            _addAccountsButton = new Button { Location = new Point(316, 8), Size = new Size(100, 24) };
            _advanceClassificationsButton = new Button { Location = new Point(422, 8), Size = new Size(110, 24) };
            _closeButton = new Button { Location = new Point(538, 8), Size = new Size(90, 24), DialogResult = DialogResult.Cancel };
            _helpButton = new Button { Location = new Point(634, 8), Size = new Size(90, 24), Text = "Help" };
            FooterPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            FooterPanel.Controls.AddRange(new Control[] { _calculateSumCheckBox, _addAccountsButton, _advanceClassificationsButton, _closeButton, _helpButton });

            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(736, 560);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = _closeButton;
            Controls.AddRange(new Control[] { TreeAndGridViewPanel, DropdownTableLayoutPanel, FooterPanel });

            Load += Form_Load;
            FormClosed += Form_Closed;
            HelpRequested += Form_HelpRequested;
            _trialBalanceCombo.SelectedIndexChanged += TrialBalanceCombo_SelectedIndexChanged;
            _groupingListCombo.SelectedIndexChanged += GroupingListCombo_SelectedIndexChanged;
            _periodTypeCombo.SelectedIndexChanged += PeriodTypeCombo_SelectedIndexChanged;
            _balanceTypeCombo.SelectedIndexChanged += BalanceTypeCombo_SelectedIndexChanged;
            _calculateSumCheckBox.CheckStateChanged += CalculateSumCheckBox_CheckStateChanged;
            _optionsButton.Click += OptionsButton_Click;
            _manageTaxGroupsButton.Click += ManageTaxGroupsButton_Click;
            _groupAccountsButton.Click += GroupAccountsButton_Click;
            _ungroupAccountsButton.Click += UngroupAccountsButton_Click;
            _promoteSubgroupButton.Click += PromoteSubGroupButton_Click;
            _expandButton.Click += ExpandButton_Click;
            _collapseButton.Click += CollapseButton_Click;
            _addAccountsButton.Click += AddAccountsButton_Click;
            _advanceClassificationsButton.Click += AdvanceClassificationsButton_Click;
            _helpButton.Click += HelpButton_Click;
            _addGroupMenuItem.Click += AddGroupMenuItem_Click;
            _addSubGroupMenuItem.Click += (sender, e) => _presenter.HandleAddSubGroup();
            _editMenuItem.Click += (sender, e) => _presenter.HandleEdit();
            _deleteMenuItem.Click += (sender, e) => _presenter.HandleDelete();
            _copyMenuItem.Click += (sender, e) => _presenter.HandleCopy();
            _cutMenuItem.Click += (sender, e) => _presenter.HandleCut();
            _pasteMenuItem.Click += (sender, e) => _presenter.HandlePaste();
            _groupsUltraTree.AfterExpand += GroupsUltraTree_AfterExpand;
            _groupsUltraTree.AfterCollapse += GroupsUltraTree_AfterCollapse;
            _groupsUltraTree.AfterSelect += GroupsUltraTree_AfterSelChange;
            _groupsUltraTree.Enter += GroupsUltraTree_Enter;
            _groupsUltraTree.KeyDown += GroupsUltraTree_KeyDown;
            _groupsUltraTree.DragOver += GroupsUltraTree_DragOver;
            _groupsUltraTree.DragDrop += GroupsUltraTree_DragDrop;
            _groupsUltraTree.MouseDown += GroupsUltraTree_MouseDown;
            UnassignedAccountsGrid.Enter += UnassignedAccountsGrid_Enter;
            UnassignedAccountsGridView.ColumnFilterChanged += UnassignedAccountsGridView_ColumnFilterChanged;
            UnassignedAccountsGridView.CustomRowFilter += UnassignedAccountsGridView_CustomRowFilter;
            UnassignedAccountsGridView.SelectionChanged += UnassignedAccountsGridView_SelectionChanged;
            UnassignedAccountsGridView.MouseDown += UnassignedAccountsGridView_MouseDown;
            UnassignedAccountsGridView.MouseMove += UnassignedAccountsGridView_MouseMove;
            UnassignedAccountsGridView.MouseUp += UnassignedAccountsGridView_MouseUp;
            ResumeLayout(false);
        }
    }
}
