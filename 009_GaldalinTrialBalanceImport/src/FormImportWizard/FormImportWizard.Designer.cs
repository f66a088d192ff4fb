namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	internal partial class FormImportWizard : System.Windows.Forms.Form, IFormImportWizard
	{
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			try
			{
				components = new System.ComponentModel.Container();
				_galdalinTbPage_ChartOfAccountsGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbPage_ConvertLeadClassificationsCheckBox = new System.Windows.Forms.CheckBox();
				_galdalinTbPage_AppendOrOverwriteGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbPage_OverwriteRadioButton = new System.Windows.Forms.RadioButton();
				_galdalinTbPage_AppendRadioButton = new System.Windows.Forms.RadioButton();
				_galdalinTbPage_TaxInfoGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbPage_TaxEntityComboBox = new System.Windows.Forms.ComboBox();
				_galdalinTbPage_TaxVendorComboBox = new System.Windows.Forms.ComboBox();
				_galdalinTbPage_ConvertTaxCodeCheckBox = new System.Windows.Forms.CheckBox();
				_galdalinTbPage_TaxEntityTypeLabel = new System.Windows.Forms.Label();
				_galdalinTbPage_TaxVendorLabel = new System.Windows.Forms.Label();
				var tableLayoutPanelTaxCOA = new System.Windows.Forms.TableLayoutPanel();
				_toolTipMain = new System.Windows.Forms.ToolTip(components);
				_bottomPane_ProgressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
				_bottomPane_HelpButton = new System.Windows.Forms.Button();
				_bottomPane_BackButton = new System.Windows.Forms.Button();
				_bottomPane_CancelButton = new System.Windows.Forms.Button();
				_bottomPane_NextButton = new System.Windows.Forms.Button();
				_csaPage_13thPeriodNoteLabel_INVESTIGATE = new System.Windows.Forms.Label();
				_listViewHelper = new UpgradeHelpers.VB6.Gui.ListViewHelper(components);
				_groupingsPage_ExternalGroupingsListViewControl = new System.Windows.Forms.ListView();
				columnHeader1 = new System.Windows.Forms.ColumnHeader();
				columnHeader2 = new System.Windows.Forms.ColumnHeader();
				columnHeader3 = new System.Windows.Forms.ColumnHeader();
				_accountsPage_EmptyListView = new System.Windows.Forms.ListView();
				_listBoxComboBoxHelper = new UpgradeHelpers.VB6.Gui.ListControlHelper(components);
				_syvofenPage_EntityComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_EngagementTrialBalanceComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_CurrentPeriodBalanceTypeComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_RoundByComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_RoundingAccountComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_PeriodSequenceComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_CurrentPeriodComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_TaxEntityComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_TaxVendorComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_TaxYearComboBox = new System.Windows.Forms.ComboBox();
				_syvofenPage_GifiCodeComboBox = new System.Windows.Forms.ComboBox();
				_groupingsPage_ExternalGroupingListComboBox = new System.Windows.Forms.ComboBox();
				_groupingsPage_EngagementGroupingListComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_TaxVendorComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_TaxYearComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_TaxEntityComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_BalanceTypeComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_RoundByComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_RoundingAccountComboBox = new System.Windows.Forms.ComboBox();
				_csaPage_EngagementTrialBalanceComboBox = new System.Windows.Forms.ComboBox();
				_galdalinTbPage_EngagementTrialBalanceComboBox = new System.Windows.Forms.ComboBox();
				_galdalinTbPage_CurrentPeriodComboBox = new System.Windows.Forms.ComboBox();
				_textFilePage_EngagementTrialBalanceComboBox = new System.Windows.Forms.ComboBox();
				_accountsPage_RoundingAccountComboBox = new System.Windows.Forms.ComboBox();
				_accountsPage_RoundByComboBox = new System.Windows.Forms.ComboBox();
				_accountsPage_EngagementTrialBalanceComboBox = new System.Windows.Forms.ComboBox();
				_commandButtonHelper = new UpgradeHelpers.VB6.Gui.CommandButtonHelper(components);
				_syvofenPage_ClientFileBrowseButton = new System.Windows.Forms.Button();
				_groupingsPage_CollapseButton = new System.Windows.Forms.Button();
				_groupingsPage_ExpandButton = new System.Windows.Forms.Button();
				_groupingsPage_SaveMapFileButton = new System.Windows.Forms.Button();
				_groupingsPage_LoadMapFileButton = new System.Windows.Forms.Button();
				_groupingsPage_RightButton = new System.Windows.Forms.Button();
				_groupingsPage_LeftButton = new System.Windows.Forms.Button();
				_csaPage_ClientFileBrowseButton = new System.Windows.Forms.Button();
				_galdalinTbPage_ClientFileBrowseButton = new System.Windows.Forms.Button();
				_textFilePage_ClientFileBrowseButton = new System.Windows.Forms.Button();
				_thirdPartyTabControl = new TabControlWithSuppressedKeyboardNavigation();
				_thirdPartyTab_Page0_Empty = new System.Windows.Forms.TabPage();
				_thirdPartyTab_Page1_SyvofenPage = new System.Windows.Forms.TabPage();
				_syvofenPage_ImportFileGroupBox = new System.Windows.Forms.GroupBox();
				_syvofenPage_FileNameTextBox = new System.Windows.Forms.TextBox();
				_syvofenPage_EntityLabel = new System.Windows.Forms.Label();
				_syvofenPage_FileNameLabel = new System.Windows.Forms.Label();
				_syvofenPage_TrialBalanceLabel = new System.Windows.Forms.Label();
				_syvofenPage_ChartOfAccountsGroupBox = new System.Windows.Forms.GroupBox();
				_syvofenPage_RoundingGroupBox = new System.Windows.Forms.GroupBox();
				_syvofenPage_RoundByLabel = new System.Windows.Forms.Label();
				_syvofenPage_RoundingAccountLabel = new System.Windows.Forms.Label();
				_syvofenPage_AppendOverwriteGroupBox = new System.Windows.Forms.GroupBox();
				_syvofenPage_AppendRadioButton = new System.Windows.Forms.RadioButton();
				_syvofenPage_OverwriteRadioButton = new System.Windows.Forms.RadioButton();
				_syvofenPage_CurrentPeriodBalanceTypeLabel = new System.Windows.Forms.Label();
				_syvofenPage_PeriodSequenceLabel = new System.Windows.Forms.Label();
				_syvofenPage_CurrentPeriodLabel = new System.Windows.Forms.Label();
				_syvofenPage_TaxInfoGroupBox = new System.Windows.Forms.GroupBox();
				_syvofenPage_ConvertTaxCodeCheckBox = new System.Windows.Forms.CheckBox();
				_syvofenPage_TaxEntityLabel = new System.Windows.Forms.Label();
				_syvofenPage_TaxVendorLabel = new System.Windows.Forms.Label();
				_syvofenPage_TaxYearLabel = new System.Windows.Forms.Label();
				_syvofenPage_GifiCodeLabel = new System.Windows.Forms.Label();
				_thirdPartyTab_Page2_GroupingsPage = new System.Windows.Forms.TabPage();
				_groupingsPage_MappingGroupBox = new System.Windows.Forms.GroupBox();
				_groupingsPage_EngagementGroupingsUltraTree = new Infragistics.Win.UltraWinTree.UltraTree();
				_groupingsPage_SelectExternalGroupingLabel = new System.Windows.Forms.Label();
				_groupingsPage_EngagementGroupingLabel = new System.Windows.Forms.Label();
				_groupingsPage_ExternalGroupingLabel = new System.Windows.Forms.Label();
				_groupingsPage_EngagementSelectGroupingLabel = new System.Windows.Forms.Label();
				_groupingsPage_AccountGroupingsGroupBox = new System.Windows.Forms.GroupBox();
				_groupingsPage_MapToOneRadioButton = new System.Windows.Forms.RadioButton();
				_groupingsPage_ConvertAllAndMapRadioButton = new System.Windows.Forms.RadioButton();
				_groupingsPage_ConvertAllRadioButton = new System.Windows.Forms.RadioButton();
				_thirdPartyTab_Page3_OBSOLETE = new System.Windows.Forms.TabPage();
				_thirdPartyTab_Page4_OBSOLETE = new System.Windows.Forms.TabPage();
				_thirdPartyTab_Page5_OBSOLETE = new System.Windows.Forms.TabPage();
				_thirdPartyTab_Page6_CsaPage = new System.Windows.Forms.TabPage();
				_csaPage_TaxInfoGroupBox = new System.Windows.Forms.GroupBox();
				_csaPage_ConvertTaxCodeCheckBox = new System.Windows.Forms.CheckBox();
				_csaPage_TaxYearLabel = new System.Windows.Forms.Label();
				_csaPage_TaxVendorLabel = new System.Windows.Forms.Label();
				_csaPage_TaxEntityLabel = new System.Windows.Forms.Label();
				_csaPage_ChartOfAccountsGroupBox = new System.Windows.Forms.GroupBox();
				_csaPage_PriorPeriodsNumericUpDown = new System.Windows.Forms.NumericUpDown();
				_csaPage_AllActivePeriodsClosedCheckBox = new System.Windows.Forms.CheckBox();
				_csaPage_RoundingPictureBox = new System.Windows.Forms.PictureBox();
				_csaPage_RoundingGroupBox = new System.Windows.Forms.GroupBox();
				_csaPage_RoundByLabel = new System.Windows.Forms.Label();
				_csaPage_RoundingAccountLabel = new System.Windows.Forms.Label();
				_csaPage_AppendOverwritePictureBox = new System.Windows.Forms.PictureBox();
				_csaPage_AppendOverwriteGroupBox = new System.Windows.Forms.GroupBox();
				_csaPage_AppendRadioButton = new System.Windows.Forms.RadioButton();
				_csaPage_OverwriteRadioButton = new System.Windows.Forms.RadioButton();
				_csaPage_BalanceTypeLabel = new System.Windows.Forms.Label();
				_csaPage_PriorPeriodsLabel = new System.Windows.Forms.Label();
				_csaPage_ClientGroupBox = new System.Windows.Forms.GroupBox();
				_csaPage_ClientFilePathTextBox = new System.Windows.Forms.TextBox();
				_csaPage_EngagementTrialBalanceLabel = new System.Windows.Forms.Label();
				_csaPage_ClientFilePathLabel = new System.Windows.Forms.Label();
				_thirdPartyTab_Page7_OBSOLETE = new System.Windows.Forms.TabPage();
				_galdalinTbTabControl = new TabControlWithSuppressedKeyboardNavigation();
				_galdalinTbTab_Page0_Empty = new System.Windows.Forms.TabPage();
				_galdalinTbTab_Page1_GaldalinTbPage = new System.Windows.Forms.TabPage();
				_galdalinTbPage_ClientInfoGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbPage_ClientFileNameTextBox = new System.Windows.Forms.TextBox();
				_galdalinTbPage_EngagementTrialBalanceLabel = new System.Windows.Forms.Label();
				_galdalinTbPage_SelectExportFileLabel = new System.Windows.Forms.Label();
				_galdalinTbPage_CurrentPeriodInfoGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbPage_CurrentPeriodLabel = new System.Windows.Forms.Label();
				_galdalinTbTab_Page2_OBSOLETE = new System.Windows.Forms.TabPage();
				_galdalinTbTab_Page3_OBSOLETE = new System.Windows.Forms.TabPage();
				_galdalinTbTab_Page4_OBSOLETE = new System.Windows.Forms.TabPage();
				_galdalinTbTab_Page5_Summary = new System.Windows.Forms.TabPage();
				_galdalinTbSummaryPage_PageGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbSummaryPage_SummaryGroupBox = new System.Windows.Forms.GroupBox();
				_galdalinTbSummaryPage_SummaryTextBox = new System.Windows.Forms.TextBox();
				_galdalinTbSummaryPage_WizardGraphicPictureBox = new System.Windows.Forms.PictureBox();
				_mainTabControl = new TabControlWithSuppressedKeyboardNavigation();
				_mainTab_Page0_ImportSourcePage = new System.Windows.Forms.TabPage();
				_importSourcePage_PageGroupBox = new System.Windows.Forms.GroupBox();
				_importSourcePage_PictureBox = new System.Windows.Forms.PictureBox();
				_importSourcePage_ImportSourceGroupBox = new System.Windows.Forms.GroupBox();
				_importSourcePage_GaldalinTbRadioButton = new System.Windows.Forms.RadioButton();
				_importSourcePage_CsaRadioButton = new System.Windows.Forms.RadioButton();
				_importSourcePage_SyvofenRadioButton = new System.Windows.Forms.RadioButton();
				_importSourcePage_TextFileRadioButton = new System.Windows.Forms.RadioButton();
				_importSourcePage_WizardGraphicPictureBox = new System.Windows.Forms.PictureBox();
				_importSourcePage_PasteFromExcelNoteLabel = new System.Windows.Forms.Label();
				_mainTab_Page1_TextFilePage = new System.Windows.Forms.TabPage();
				_textFilePage_PageGroupBox = new System.Windows.Forms.GroupBox();
				_textFilePage_PriorPeriodsNumericUpDown = new System.Windows.Forms.NumericUpDown();
				_textFilePage_ClientFilePathTextBox = new System.Windows.Forms.TextBox();
				_textFilePage_EngagementTrialBalanceLabel = new System.Windows.Forms.Label();
				_textFilePage_SelectFileLabel = new System.Windows.Forms.Label();
				_textFilePage_NoColumnHeadingsNoteLabel = new System.Windows.Forms.Label();
				_textFilePage_PriorPeriodsLabel = new System.Windows.Forms.Label();
				_textFilePage_DelimiterGroupBox = new System.Windows.Forms.GroupBox();
				_textFilePage_TabDelimitedRadioButton = new System.Windows.Forms.RadioButton();
				_textFilePage_CommaDelimitedRadioButton = new System.Windows.Forms.RadioButton();
				_mainTab_Page2_ObsoletePage = new System.Windows.Forms.TabPage();
				_mainTab_Page3_ObsoletePage = new System.Windows.Forms.TabPage();
				_mainTab_Page4_AccountsPage = new System.Windows.Forms.TabPage();
				_accountsPage_PageGroupBox = new System.Windows.Forms.GroupBox();
				_accountsPage_AccountsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
				_accountsPage_RoundingGroupBox = new System.Windows.Forms.GroupBox();
				_accountsPage_RoundingLabel = new System.Windows.Forms.Label();
				_accountsPage_RoundByLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsGroupBox = new System.Windows.Forms.GroupBox();
				_accountsPage_DiagnosticsBlankCountLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsInvalidCountLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsDuplicateCountLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsBlankLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsInvalidLabel = new System.Windows.Forms.Label();
				_accountsPage_DiagnosticsDuplicateLabel = new System.Windows.Forms.Label();
				_accountsPage_AppendOverwriteGroupBox = new System.Windows.Forms.GroupBox();
				_accountsPage_OverwriteRadioButton = new System.Windows.Forms.RadioButton();
				_accountsPage_AppendRadioButton = new System.Windows.Forms.RadioButton();
				_accountsPage_ChartOfAccountsLabel = new System.Windows.Forms.Label();
				_accountsPage_FundMaskLabel = new System.Windows.Forms.Label();
				_accountsPage_SelectEngagementTrialBalanceLabel = new System.Windows.Forms.Label();
				_mainTab_Page5_SummaryPage = new System.Windows.Forms.TabPage();
				_summaryPage_PageGroupBox = new System.Windows.Forms.GroupBox();
				_summaryPage_SummaryPictureBox = new System.Windows.Forms.PictureBox();
				_summaryPage_SummaryGroupBox = new System.Windows.Forms.GroupBox();
				_summaryPage_SummaryTextBox = new System.Windows.Forms.TextBox();
				_summaryPage_WizardGraphicPictureBox = new System.Windows.Forms.PictureBox();
				tableLayoutPanelTaxCOA.SuspendLayout();
				_galdalinTbPage_ChartOfAccountsGroupBox.SuspendLayout();
				_galdalinTbPage_AppendOrOverwriteGroupBox.SuspendLayout();
				_galdalinTbPage_TaxInfoGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_listViewHelper).BeginInit();
				((System.ComponentModel.ISupportInitialize)_listBoxComboBoxHelper).BeginInit();
				((System.ComponentModel.ISupportInitialize)_commandButtonHelper).BeginInit();
				_thirdPartyTabControl.SuspendLayout();
				_thirdPartyTab_Page1_SyvofenPage.SuspendLayout();
				_syvofenPage_ImportFileGroupBox.SuspendLayout();
				_syvofenPage_ChartOfAccountsGroupBox.SuspendLayout();
				_syvofenPage_RoundingGroupBox.SuspendLayout();
				_syvofenPage_AppendOverwriteGroupBox.SuspendLayout();
				_syvofenPage_TaxInfoGroupBox.SuspendLayout();
				_thirdPartyTab_Page2_GroupingsPage.SuspendLayout();
				_groupingsPage_MappingGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_groupingsPage_EngagementGroupingsUltraTree).BeginInit();
				_groupingsPage_AccountGroupingsGroupBox.SuspendLayout();
				_thirdPartyTab_Page6_CsaPage.SuspendLayout();
				_csaPage_TaxInfoGroupBox.SuspendLayout();
				_csaPage_ChartOfAccountsGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_csaPage_PriorPeriodsNumericUpDown).BeginInit();
				((System.ComponentModel.ISupportInitialize)_csaPage_RoundingPictureBox).BeginInit();
				_csaPage_RoundingPictureBox.SuspendLayout();
				_csaPage_RoundingGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_csaPage_AppendOverwritePictureBox).BeginInit();
				_csaPage_AppendOverwritePictureBox.SuspendLayout();
				_csaPage_AppendOverwriteGroupBox.SuspendLayout();
				_csaPage_ClientGroupBox.SuspendLayout();
				_galdalinTbTabControl.SuspendLayout();
				_galdalinTbTab_Page1_GaldalinTbPage.SuspendLayout();
				_galdalinTbPage_ClientInfoGroupBox.SuspendLayout();
				_galdalinTbPage_CurrentPeriodInfoGroupBox.SuspendLayout();
				_galdalinTbTab_Page5_Summary.SuspendLayout();
				_galdalinTbSummaryPage_PageGroupBox.SuspendLayout();
				_galdalinTbSummaryPage_SummaryGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_galdalinTbSummaryPage_WizardGraphicPictureBox).BeginInit();
				_mainTabControl.SuspendLayout();
				_mainTab_Page0_ImportSourcePage.SuspendLayout();
				_importSourcePage_PageGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_importSourcePage_PictureBox).BeginInit();
				_importSourcePage_PictureBox.SuspendLayout();
				_importSourcePage_ImportSourceGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_importSourcePage_WizardGraphicPictureBox).BeginInit();
				_mainTab_Page1_TextFilePage.SuspendLayout();
				_textFilePage_PageGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_textFilePage_PriorPeriodsNumericUpDown).BeginInit();
				_textFilePage_DelimiterGroupBox.SuspendLayout();
				_mainTab_Page4_AccountsPage.SuspendLayout();
				_accountsPage_PageGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_accountsPage_AccountsGrid).BeginInit();
				_accountsPage_RoundingGroupBox.SuspendLayout();
				_accountsPage_DiagnosticsGroupBox.SuspendLayout();
				_accountsPage_AppendOverwriteGroupBox.SuspendLayout();
				_mainTab_Page5_SummaryPage.SuspendLayout();
				_summaryPage_PageGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_summaryPage_SummaryPictureBox).BeginInit();
				_summaryPage_SummaryPictureBox.SuspendLayout();
				_summaryPage_SummaryGroupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)_summaryPage_WizardGraphicPictureBox).BeginInit();
				SuspendLayout();
				// 
				// tableLayoutPanelTaxCOA
				// 
				tableLayoutPanelTaxCOA.ColumnCount = 1;
				tableLayoutPanelTaxCOA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
				tableLayoutPanelTaxCOA.Controls.Add(_galdalinTbPage_ChartOfAccountsGroupBox, 0, 1);
				tableLayoutPanelTaxCOA.Controls.Add(_galdalinTbPage_TaxInfoGroupBox, 0, 0);
				tableLayoutPanelTaxCOA.Location = new System.Drawing.Point(16, 190);
				tableLayoutPanelTaxCOA.Name = "tableLayoutPanelTaxCOA";
				tableLayoutPanelTaxCOA.RowCount = 2;
				tableLayoutPanelTaxCOA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 64.57399f));
				tableLayoutPanelTaxCOA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35.42601f));
				tableLayoutPanelTaxCOA.Size = new System.Drawing.Size(561, 223);
				tableLayoutPanelTaxCOA.TabIndex = 6301;
				// 
				// _galdalinTbPage_ChartOfAccountsGroupBox
				// 
				_galdalinTbPage_ChartOfAccountsGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_ChartOfAccountsGroupBox.Controls.Add(_galdalinTbPage_ConvertLeadClassificationsCheckBox);
				_galdalinTbPage_ChartOfAccountsGroupBox.Controls.Add(_galdalinTbPage_AppendOrOverwriteGroupBox);
				_galdalinTbPage_ChartOfAccountsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_ChartOfAccountsGroupBox.Location = new System.Drawing.Point(3, 146);
				_galdalinTbPage_ChartOfAccountsGroupBox.Name = "_galdalinTbPage_ChartOfAccountsGroupBox";
				_galdalinTbPage_ChartOfAccountsGroupBox.Size = new System.Drawing.Size(561, 74);
				_galdalinTbPage_ChartOfAccountsGroupBox.TabIndex = 6300;
				_galdalinTbPage_ChartOfAccountsGroupBox.TabStop = false;
				_galdalinTbPage_ChartOfAccountsGroupBox.Text = "Chart of accounts";
				// 
				// _galdalinTbPage_ConvertLeadClassificationsCheckBox
				// 
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.Location = new System.Drawing.Point(140, 17);
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.Name = "_galdalinTbPage_ConvertLeadClassificationsCheckBox";
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.Size = new System.Drawing.Size(412, 15);
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.TabIndex = 6320;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.TabStop = false;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.Text = "Convert default lead classifications(sublead classifications are not converted)";
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.UseVisualStyleBackColor = false;
				// 
				// _galdalinTbPage_AppendOrOverwriteGroupBox
				// 
				_galdalinTbPage_AppendOrOverwriteGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_AppendOrOverwriteGroupBox.Controls.Add(_galdalinTbPage_OverwriteRadioButton);
				_galdalinTbPage_AppendOrOverwriteGroupBox.Controls.Add(_galdalinTbPage_AppendRadioButton);
				_galdalinTbPage_AppendOrOverwriteGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_AppendOrOverwriteGroupBox.Location = new System.Drawing.Point(10, 14);
				_galdalinTbPage_AppendOrOverwriteGroupBox.Name = "_galdalinTbPage_AppendOrOverwriteGroupBox";
				_galdalinTbPage_AppendOrOverwriteGroupBox.Size = new System.Drawing.Size(115, 55);
				_galdalinTbPage_AppendOrOverwriteGroupBox.TabIndex = 6310;
				_galdalinTbPage_AppendOrOverwriteGroupBox.TabStop = false;
				// 
				// _galdalinTbPage_OverwriteRadioButton
				// 
				_galdalinTbPage_OverwriteRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_OverwriteRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_OverwriteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_OverwriteRadioButton.Location = new System.Drawing.Point(7, 34);
				_galdalinTbPage_OverwriteRadioButton.Name = "_galdalinTbPage_OverwriteRadioButton";
				_galdalinTbPage_OverwriteRadioButton.Size = new System.Drawing.Size(73, 17);
				_galdalinTbPage_OverwriteRadioButton.TabIndex = 6312;
				_galdalinTbPage_OverwriteRadioButton.Text = "Overwrite";
				_galdalinTbPage_OverwriteRadioButton.UseVisualStyleBackColor = false;
				// 
				// _galdalinTbPage_AppendRadioButton
				// 
				_galdalinTbPage_AppendRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_AppendRadioButton.Checked = true;
				_galdalinTbPage_AppendRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_AppendRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_AppendRadioButton.Location = new System.Drawing.Point(7, 12);
				_galdalinTbPage_AppendRadioButton.Name = "_galdalinTbPage_AppendRadioButton";
				_galdalinTbPage_AppendRadioButton.Size = new System.Drawing.Size(81, 20);
				_galdalinTbPage_AppendRadioButton.TabIndex = 6311;
				_galdalinTbPage_AppendRadioButton.TabStop = true;
				_galdalinTbPage_AppendRadioButton.Text = "Append";
				_galdalinTbPage_AppendRadioButton.UseVisualStyleBackColor = false;
				// 
				// _galdalinTbPage_TaxInfoGroupBox
				// 
				_galdalinTbPage_TaxInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_TaxInfoGroupBox.Controls.Add(_galdalinTbPage_TaxEntityComboBox);
				_galdalinTbPage_TaxInfoGroupBox.Controls.Add(_galdalinTbPage_TaxVendorComboBox);
				_galdalinTbPage_TaxInfoGroupBox.Controls.Add(_galdalinTbPage_ConvertTaxCodeCheckBox);
				_galdalinTbPage_TaxInfoGroupBox.Controls.Add(_galdalinTbPage_TaxEntityTypeLabel);
				_galdalinTbPage_TaxInfoGroupBox.Controls.Add(_galdalinTbPage_TaxVendorLabel);
				_galdalinTbPage_TaxInfoGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_TaxInfoGroupBox.Location = new System.Drawing.Point(3, 3);
				_galdalinTbPage_TaxInfoGroupBox.Name = "_galdalinTbPage_TaxInfoGroupBox";
				_galdalinTbPage_TaxInfoGroupBox.Size = new System.Drawing.Size(561, 137);
				_galdalinTbPage_TaxInfoGroupBox.TabIndex = 6200;
				_galdalinTbPage_TaxInfoGroupBox.TabStop = false;
				_galdalinTbPage_TaxInfoGroupBox.Text = "Tax information";
				// 
				// _galdalinTbPage_TaxEntityComboBox
				// 
				_galdalinTbPage_TaxEntityComboBox.BackColor = System.Drawing.SystemColors.Window;
				_galdalinTbPage_TaxEntityComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_TaxEntityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_galdalinTbPage_TaxEntityComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_galdalinTbPage_TaxEntityComboBox, new int[] {0,0,0,0});
				_galdalinTbPage_TaxEntityComboBox.Items.AddRange(new object[] {"C-Corp Tax Codes (1120)", "S-Corp Tax Codes(1120S)", "Partnership/LLC Tax Codes(1065)", "Non-Profit(990)"});
				_galdalinTbPage_TaxEntityComboBox.Location = new System.Drawing.Point(282, 53);
				_galdalinTbPage_TaxEntityComboBox.Name = "_galdalinTbPage_TaxEntityComboBox";
				_galdalinTbPage_TaxEntityComboBox.Size = new System.Drawing.Size(265, 21);
				_galdalinTbPage_TaxEntityComboBox.TabIndex = 6202;
				_galdalinTbPage_TaxEntityComboBox.TabStop = false;
				_galdalinTbPage_TaxEntityComboBox.SelectedIndexChanged += new System.EventHandler(GaldalinTbPage_TaxEntityComboBox_SelectedIndexChanged);
				// 
				// _galdalinTbPage_TaxVendorComboBox
				// 
				_galdalinTbPage_TaxVendorComboBox.BackColor = System.Drawing.SystemColors.Window;
				_galdalinTbPage_TaxVendorComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_TaxVendorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_galdalinTbPage_TaxVendorComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_galdalinTbPage_TaxVendorComboBox, new int[] {});
				_galdalinTbPage_TaxVendorComboBox.Location = new System.Drawing.Point(282, 79);
				_galdalinTbPage_TaxVendorComboBox.Name = "_galdalinTbPage_TaxVendorComboBox";
				_galdalinTbPage_TaxVendorComboBox.Size = new System.Drawing.Size(265, 21);
				_galdalinTbPage_TaxVendorComboBox.TabIndex = 6203;
				_galdalinTbPage_TaxVendorComboBox.TabStop = false;
				_galdalinTbPage_TaxVendorComboBox.SelectedIndexChanged += new System.EventHandler(GaldalinTbPage_TaxVendorComboBox_SelectedIndexChanged);
				// 
				// _galdalinTbPage_ConvertTaxCodeCheckBox
				// 
				_galdalinTbPage_ConvertTaxCodeCheckBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_ConvertTaxCodeCheckBox.Checked = true;
				_galdalinTbPage_ConvertTaxCodeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
				_galdalinTbPage_ConvertTaxCodeCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_ConvertTaxCodeCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_ConvertTaxCodeCheckBox.Location = new System.Drawing.Point(20, 32);
				_galdalinTbPage_ConvertTaxCodeCheckBox.Name = "_galdalinTbPage_ConvertTaxCodeCheckBox";
				_galdalinTbPage_ConvertTaxCodeCheckBox.Size = new System.Drawing.Size(121, 17);
				_galdalinTbPage_ConvertTaxCodeCheckBox.TabIndex = 6201;
				_galdalinTbPage_ConvertTaxCodeCheckBox.TabStop = false;
				_galdalinTbPage_ConvertTaxCodeCheckBox.Text = "Convert ta&x codes";
				_galdalinTbPage_ConvertTaxCodeCheckBox.UseVisualStyleBackColor = false;
				_galdalinTbPage_ConvertTaxCodeCheckBox.CheckStateChanged += new System.EventHandler(GaldalinTbPage_ConvertTaxCodeCheckBox_CheckStateChanged);
				// 
				// _galdalinTbPage_TaxEntityTypeLabel
				// 
				_galdalinTbPage_TaxEntityTypeLabel.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_TaxEntityTypeLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_TaxEntityTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_TaxEntityTypeLabel.Location = new System.Drawing.Point(19, 59);
				_galdalinTbPage_TaxEntityTypeLabel.Name = "_galdalinTbPage_TaxEntityTypeLabel";
				_galdalinTbPage_TaxEntityTypeLabel.Size = new System.Drawing.Size(133, 19);
				_galdalinTbPage_TaxEntityTypeLabel.TabIndex = 6204;
				_galdalinTbPage_TaxEntityTypeLabel.Text = "Select tax entity type";
				// 
				// _galdalinTbPage_TaxVendorLabel
				// 
				_galdalinTbPage_TaxVendorLabel.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_TaxVendorLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_TaxVendorLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_TaxVendorLabel.Location = new System.Drawing.Point(19, 88);
				_galdalinTbPage_TaxVendorLabel.Name = "_galdalinTbPage_TaxVendorLabel";
				_galdalinTbPage_TaxVendorLabel.Size = new System.Drawing.Size(126, 19);
				_galdalinTbPage_TaxVendorLabel.TabIndex = 6205;
				_galdalinTbPage_TaxVendorLabel.Text = "Select tax vendor";
				// 
				// _bottomPane_ProgressBar
				// 
				var withBlock = new Infragistics.Win.Appearance();
				withBlock.BackColor = System.Drawing.Color.White;
				withBlock.ForeColor = System.Drawing.Color.Blue;
				_bottomPane_ProgressBar.Appearance = withBlock;
				Infragistics.Win.Appearance withBlock1 = new Infragistics.Win.Appearance();
				withBlock1.BackColor = System.Drawing.Color.Blue;
				withBlock1.ForeColor = System.Drawing.Color.White;
				_bottomPane_ProgressBar.FillAppearance = withBlock1;
				_bottomPane_ProgressBar.Location = new System.Drawing.Point(9, 432);
				_bottomPane_ProgressBar.Name = "_bottomPane_ProgressBar";
				_bottomPane_ProgressBar.Size = new System.Drawing.Size(169, 23);
				_bottomPane_ProgressBar.TabIndex = 0;
				_bottomPane_ProgressBar.Text = "[Formatted]";
				_bottomPane_ProgressBar.Visible = false;
				// 
				// _bottomPane_HelpButton
				// 
				_bottomPane_HelpButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_bottomPane_HelpButton, true);
				_bottomPane_HelpButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_bottomPane_HelpButton, null);
				_commandButtonHelper.SetDownPicture(_bottomPane_HelpButton, null);
				_bottomPane_HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_bottomPane_HelpButton.Location = new System.Drawing.Point(545, 435);
				_commandButtonHelper.SetMaskColor(_bottomPane_HelpButton, System.Drawing.Color.Silver);
				_bottomPane_HelpButton.Name = "_bottomPane_HelpButton";
				_bottomPane_HelpButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_bottomPane_HelpButton, 0);
				_bottomPane_HelpButton.TabIndex = 4;
				_bottomPane_HelpButton.Text = "&Help";
				_bottomPane_HelpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_bottomPane_HelpButton.UseVisualStyleBackColor = false;
				_bottomPane_HelpButton.Click += new System.EventHandler(HelpButton_Click);
				// 
				// _bottomPane_BackButton
				// 
				_bottomPane_BackButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_bottomPane_BackButton, true);
				_bottomPane_BackButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_bottomPane_BackButton, null);
				_commandButtonHelper.SetDownPicture(_bottomPane_BackButton, null);
				_bottomPane_BackButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_bottomPane_BackButton.Location = new System.Drawing.Point(278, 435);
				_commandButtonHelper.SetMaskColor(_bottomPane_BackButton, System.Drawing.Color.Silver);
				_bottomPane_BackButton.Name = "_bottomPane_BackButton";
				_bottomPane_BackButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_bottomPane_BackButton, 0);
				_bottomPane_BackButton.TabIndex = 1;
				_bottomPane_BackButton.Text = "< &Back";
				_bottomPane_BackButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_bottomPane_BackButton.UseVisualStyleBackColor = false;
				_bottomPane_BackButton.Click += new System.EventHandler(BackButton_Click);
				// 
				// _bottomPane_CancelButton
				// 
				_bottomPane_CancelButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_bottomPane_CancelButton, true);
				_bottomPane_CancelButton.Cursor = System.Windows.Forms.Cursors.Default;
				_bottomPane_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				_commandButtonHelper.SetDisabledPicture(_bottomPane_CancelButton, null);
				_commandButtonHelper.SetDownPicture(_bottomPane_CancelButton, null);
				_bottomPane_CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_bottomPane_CancelButton.Location = new System.Drawing.Point(456, 435);
				_commandButtonHelper.SetMaskColor(_bottomPane_CancelButton, System.Drawing.Color.Silver);
				_bottomPane_CancelButton.Name = "_bottomPane_CancelButton";
				_bottomPane_CancelButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_bottomPane_CancelButton, 0);
				_bottomPane_CancelButton.TabIndex = 3;
				_bottomPane_CancelButton.Text = "Cancel";
				_bottomPane_CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_bottomPane_CancelButton.UseVisualStyleBackColor = false;
				_bottomPane_CancelButton.Click += new System.EventHandler(CancelButton_Click);
				// 
				// _bottomPane_NextButton
				// 
				_bottomPane_NextButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_bottomPane_NextButton, true);
				_bottomPane_NextButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_bottomPane_NextButton, null);
				_commandButtonHelper.SetDownPicture(_bottomPane_NextButton, null);
				_bottomPane_NextButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_bottomPane_NextButton.Location = new System.Drawing.Point(367, 435);
				_commandButtonHelper.SetMaskColor(_bottomPane_NextButton, System.Drawing.Color.Silver);
				_bottomPane_NextButton.Name = "_bottomPane_NextButton";
				_bottomPane_NextButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_bottomPane_NextButton, 0);
				_bottomPane_NextButton.TabIndex = 2;
				_bottomPane_NextButton.Text = "&Next >";
				_bottomPane_NextButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_bottomPane_NextButton.UseVisualStyleBackColor = false;
				_bottomPane_NextButton.Click += new System.EventHandler(NextButton_Click);
				// 
				// _csaPage_13thPeriodNoteLabel_INVESTIGATE
				// 
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.Location = new System.Drawing.Point(9, 24);
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.Name = "_csaPage_13thPeriodNoteLabel_INVESTIGATE";
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.Size = new System.Drawing.Size(401, 17);
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.TabIndex = 0;
				_csaPage_13thPeriodNoteLabel_INVESTIGATE.Text = "If applicable, select how CSA 13th period current balances chould be imported.";
				// 
				// _groupingsPage_ExternalGroupingsListViewControl
				// 
				_groupingsPage_ExternalGroupingsListViewControl.AllowDrop = true;
				_groupingsPage_ExternalGroupingsListViewControl.BackColor = System.Drawing.SystemColors.Window;
				_groupingsPage_ExternalGroupingsListViewControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				_listViewHelper.SetColumnHeaderIcons(_groupingsPage_ExternalGroupingsListViewControl, "");
				_groupingsPage_ExternalGroupingsListViewControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {columnHeader1, columnHeader2, columnHeader3});
				_listViewHelper.SetCorrectEventsBehavior(_groupingsPage_ExternalGroupingsListViewControl, false);
				_groupingsPage_ExternalGroupingsListViewControl.ForeColor = System.Drawing.SystemColors.WindowText;
				_groupingsPage_ExternalGroupingsListViewControl.FullRowSelect = true;
				_groupingsPage_ExternalGroupingsListViewControl.GridLines = true;
				_groupingsPage_ExternalGroupingsListViewControl.HideSelection = false;
				_listViewHelper.SetItemClickMethod(_groupingsPage_ExternalGroupingsListViewControl, "");
				_listViewHelper.SetLargeIcons(_groupingsPage_ExternalGroupingsListViewControl, "");
				_groupingsPage_ExternalGroupingsListViewControl.Location = new System.Drawing.Point(16, 88);
				_groupingsPage_ExternalGroupingsListViewControl.Name = "_groupingsPage_ExternalGroupingsListViewControl";
				_groupingsPage_ExternalGroupingsListViewControl.Size = new System.Drawing.Size(281, 187);
				_listViewHelper.SetSmallIcons(_groupingsPage_ExternalGroupingsListViewControl, "");
				_listViewHelper.SetSorted(_groupingsPage_ExternalGroupingsListViewControl, false);
				_listViewHelper.SetSortKey(_groupingsPage_ExternalGroupingsListViewControl, 0);
				_listViewHelper.SetSortOrder(_groupingsPage_ExternalGroupingsListViewControl, System.Windows.Forms.SortOrder.Ascending);
				_groupingsPage_ExternalGroupingsListViewControl.TabIndex = 4105;
				_groupingsPage_ExternalGroupingsListViewControl.TabStop = false;
				_groupingsPage_ExternalGroupingsListViewControl.UseCompatibleStateImageBehavior = false;
				_groupingsPage_ExternalGroupingsListViewControl.View = System.Windows.Forms.View.Details;
				_groupingsPage_ExternalGroupingsListViewControl.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(GroupingsPage_ExternalGroupingsListView_ColumnClick);
				_groupingsPage_ExternalGroupingsListViewControl.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(GroupingsPage_ExternalGroupingsListView_ItemDrag);
				_groupingsPage_ExternalGroupingsListViewControl.DragEnter += new System.Windows.Forms.DragEventHandler(GroupingsPage_ExternalGroupingsListView_DragEnter);
				// 
				// columnHeader1
				// 
				columnHeader1.Text = "Group";
				columnHeader1.Width = 50;
				// 
				// columnHeader2
				// 
				columnHeader2.Text = "Sub-Group";
				columnHeader2.Width = 70;
				// 
				// columnHeader3
				// 
				columnHeader3.Text = "Description";
				columnHeader3.Width = 180;
				// 
				// _accountsPage_EmptyListView
				// 
				_accountsPage_EmptyListView.BackColor = System.Drawing.SystemColors.Window;
				_listViewHelper.SetColumnHeaderIcons(_accountsPage_EmptyListView, "");
				_listViewHelper.SetCorrectEventsBehavior(_accountsPage_EmptyListView, false);
				_accountsPage_EmptyListView.ForeColor = System.Drawing.SystemColors.WindowText;
				_listViewHelper.SetItemClickMethod(_accountsPage_EmptyListView, "");
				_accountsPage_EmptyListView.LabelEdit = true;
				_listViewHelper.SetLargeIcons(_accountsPage_EmptyListView, "");
				_accountsPage_EmptyListView.Location = new System.Drawing.Point(300, 300);
				_accountsPage_EmptyListView.Name = "_accountsPage_EmptyListView";
				_accountsPage_EmptyListView.Size = new System.Drawing.Size(145, 41);
				_listViewHelper.SetSmallIcons(_accountsPage_EmptyListView, "");
				_listViewHelper.SetSorted(_accountsPage_EmptyListView, false);
				_listViewHelper.SetSortKey(_accountsPage_EmptyListView, 0);
				_listViewHelper.SetSortOrder(_accountsPage_EmptyListView, System.Windows.Forms.SortOrder.Ascending);
				_accountsPage_EmptyListView.TabIndex = 1305;
				_accountsPage_EmptyListView.TabStop = false;
				_accountsPage_EmptyListView.UseCompatibleStateImageBehavior = false;
				// 
				// _syvofenPage_EntityComboBox
				// 
				_syvofenPage_EntityComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_EntityComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_EntityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_EntityComboBox.Enabled = false;
				_syvofenPage_EntityComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_EntityComboBox, new int[] {});
				_syvofenPage_EntityComboBox.Location = new System.Drawing.Point(232, 72);
				_syvofenPage_EntityComboBox.Name = "_syvofenPage_EntityComboBox";
				_syvofenPage_EntityComboBox.Size = new System.Drawing.Size(329, 21);
				_syvofenPage_EntityComboBox.TabIndex = 2003;
				_syvofenPage_EntityComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_EntityComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_EngagementTrialBalanceComboBox
				// 
				_syvofenPage_EngagementTrialBalanceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_EngagementTrialBalanceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_EngagementTrialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_EngagementTrialBalanceComboBox.Enabled = false;
				_syvofenPage_EngagementTrialBalanceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_EngagementTrialBalanceComboBox, new int[] {});
				_syvofenPage_EngagementTrialBalanceComboBox.Location = new System.Drawing.Point(232, 24);
				_syvofenPage_EngagementTrialBalanceComboBox.Name = "_syvofenPage_EngagementTrialBalanceComboBox";
				_syvofenPage_EngagementTrialBalanceComboBox.Size = new System.Drawing.Size(329, 21);
				_syvofenPage_EngagementTrialBalanceComboBox.TabIndex = 2001;
				_syvofenPage_EngagementTrialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_EngagementTrialBalanceComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_CurrentPeriodBalanceTypeComboBox
				// 
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Enabled = false;
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_CurrentPeriodBalanceTypeComboBox, new int[] {});
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Location = new System.Drawing.Point(376, 48);
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Name = "_syvofenPage_CurrentPeriodBalanceTypeComboBox";
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Size = new System.Drawing.Size(177, 21);
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.TabIndex = 2102;
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_CurrentPeriodBalanceTypeComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_RoundByComboBox
				// 
				_syvofenPage_RoundByComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_RoundByComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_RoundByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_RoundByComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_RoundByComboBox, new int[] {});
				_syvofenPage_RoundByComboBox.Location = new System.Drawing.Point(144, 16);
				_syvofenPage_RoundByComboBox.Name = "_syvofenPage_RoundByComboBox";
				_syvofenPage_RoundByComboBox.Size = new System.Drawing.Size(177, 21);
				_syvofenPage_RoundByComboBox.TabIndex = 2301;
				_syvofenPage_RoundByComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_RoundByComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_RoundingAccountComboBox
				// 
				_syvofenPage_RoundingAccountComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_RoundingAccountComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_RoundingAccountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_RoundingAccountComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_RoundingAccountComboBox, new int[] {});
				_syvofenPage_RoundingAccountComboBox.Location = new System.Drawing.Point(144, 40);
				_syvofenPage_RoundingAccountComboBox.Name = "_syvofenPage_RoundingAccountComboBox";
				_syvofenPage_RoundingAccountComboBox.Size = new System.Drawing.Size(177, 21);
				_syvofenPage_RoundingAccountComboBox.TabIndex = 2302;
				_syvofenPage_RoundingAccountComboBox.TabStop = false;
				_syvofenPage_RoundingAccountComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_RoundingAccountComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_PeriodSequenceComboBox
				// 
				_syvofenPage_PeriodSequenceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_PeriodSequenceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_PeriodSequenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_PeriodSequenceComboBox.Enabled = false;
				_syvofenPage_PeriodSequenceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_PeriodSequenceComboBox, new int[] {});
				_syvofenPage_PeriodSequenceComboBox.Location = new System.Drawing.Point(104, 20);
				_syvofenPage_PeriodSequenceComboBox.Name = "_syvofenPage_PeriodSequenceComboBox";
				_syvofenPage_PeriodSequenceComboBox.Size = new System.Drawing.Size(113, 21);
				_syvofenPage_PeriodSequenceComboBox.TabIndex = 2100;
				_syvofenPage_PeriodSequenceComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_PeriodSequenceComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_CurrentPeriodComboBox
				// 
				_syvofenPage_CurrentPeriodComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_CurrentPeriodComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_CurrentPeriodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_CurrentPeriodComboBox.Enabled = false;
				_syvofenPage_CurrentPeriodComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_CurrentPeriodComboBox, new int[] {});
				_syvofenPage_CurrentPeriodComboBox.Location = new System.Drawing.Point(376, 20);
				_syvofenPage_CurrentPeriodComboBox.Name = "_syvofenPage_CurrentPeriodComboBox";
				_syvofenPage_CurrentPeriodComboBox.Size = new System.Drawing.Size(177, 21);
				_syvofenPage_CurrentPeriodComboBox.TabIndex = 2101;
				_syvofenPage_CurrentPeriodComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_CurrentPeriodComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_TaxEntityComboBox
				// 
				_syvofenPage_TaxEntityComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_TaxEntityComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxEntityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_TaxEntityComboBox.Enabled = false;
				_syvofenPage_TaxEntityComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_TaxEntityComboBox, new int[] {});
				_syvofenPage_TaxEntityComboBox.Location = new System.Drawing.Point(232, 78);
				_syvofenPage_TaxEntityComboBox.Name = "_syvofenPage_TaxEntityComboBox";
				_syvofenPage_TaxEntityComboBox.Size = new System.Drawing.Size(241, 21);
				_syvofenPage_TaxEntityComboBox.TabIndex = 2403;
				_syvofenPage_TaxEntityComboBox.TabStop = false;
				_syvofenPage_TaxEntityComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_TaxEntityComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_TaxVendorComboBox
				// 
				_syvofenPage_TaxVendorComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_TaxVendorComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxVendorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_TaxVendorComboBox.Enabled = false;
				_syvofenPage_TaxVendorComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_TaxVendorComboBox, new int[] {});
				_syvofenPage_TaxVendorComboBox.Location = new System.Drawing.Point(232, 52);
				_syvofenPage_TaxVendorComboBox.Name = "_syvofenPage_TaxVendorComboBox";
				_syvofenPage_TaxVendorComboBox.Size = new System.Drawing.Size(241, 21);
				_syvofenPage_TaxVendorComboBox.TabIndex = 2401;
				_syvofenPage_TaxVendorComboBox.TabStop = false;
				_syvofenPage_TaxVendorComboBox.SelectedIndexChanged += new System.EventHandler(SyvofenPage_TaxVendorComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_TaxYearComboBox
				// 
				_syvofenPage_TaxYearComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_TaxYearComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_TaxYearComboBox.Enabled = false;
				_syvofenPage_TaxYearComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_TaxYearComboBox, new int[] {});
				_syvofenPage_TaxYearComboBox.Location = new System.Drawing.Point(232, 104);
				_syvofenPage_TaxYearComboBox.Name = "_syvofenPage_TaxYearComboBox";
				_syvofenPage_TaxYearComboBox.Size = new System.Drawing.Size(241, 21);
				_syvofenPage_TaxYearComboBox.TabIndex = 2404;
				_syvofenPage_TaxYearComboBox.TabStop = false;
				// 
				// _syvofenPage_GifiCodeComboBox
				// 
				_syvofenPage_GifiCodeComboBox.BackColor = System.Drawing.SystemColors.Window;
				_syvofenPage_GifiCodeComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_GifiCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_syvofenPage_GifiCodeComboBox.Enabled = false;
				_syvofenPage_GifiCodeComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_syvofenPage_GifiCodeComboBox, new int[] {});
				_syvofenPage_GifiCodeComboBox.Location = new System.Drawing.Point(232, 52);
				_syvofenPage_GifiCodeComboBox.Name = "_syvofenPage_GifiCodeComboBox";
				_syvofenPage_GifiCodeComboBox.Size = new System.Drawing.Size(265, 21);
				_syvofenPage_GifiCodeComboBox.TabIndex = 2402;
				_syvofenPage_GifiCodeComboBox.TabStop = false;
				_syvofenPage_GifiCodeComboBox.Visible = false;
				// 
				// _groupingsPage_ExternalGroupingListComboBox
				// 
				_groupingsPage_ExternalGroupingListComboBox.BackColor = System.Drawing.SystemColors.Window;
				_groupingsPage_ExternalGroupingListComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_ExternalGroupingListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_groupingsPage_ExternalGroupingListComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_groupingsPage_ExternalGroupingListComboBox, new int[] {});
				_groupingsPage_ExternalGroupingListComboBox.Location = new System.Drawing.Point(227, 16);
				_groupingsPage_ExternalGroupingListComboBox.Name = "_groupingsPage_ExternalGroupingListComboBox";
				_groupingsPage_ExternalGroupingListComboBox.Size = new System.Drawing.Size(145, 21);
				_groupingsPage_ExternalGroupingListComboBox.TabIndex = 4101;
				_groupingsPage_ExternalGroupingListComboBox.TabStop = false;
				_groupingsPage_ExternalGroupingListComboBox.SelectedIndexChanged += new System.EventHandler(GroupingsPage_ExternalGroupingListComboBox_SelectedIndexChanged);
				// 
				// _groupingsPage_EngagementGroupingListComboBox
				// 
				_groupingsPage_EngagementGroupingListComboBox.BackColor = System.Drawing.SystemColors.Window;
				_groupingsPage_EngagementGroupingListComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_EngagementGroupingListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_groupingsPage_EngagementGroupingListComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_groupingsPage_EngagementGroupingListComboBox, new int[] {});
				_groupingsPage_EngagementGroupingListComboBox.Location = new System.Drawing.Point(227, 48);
				_groupingsPage_EngagementGroupingListComboBox.Name = "_groupingsPage_EngagementGroupingListComboBox";
				_groupingsPage_EngagementGroupingListComboBox.Size = new System.Drawing.Size(145, 21);
				_groupingsPage_EngagementGroupingListComboBox.TabIndex = 4102;
				_groupingsPage_EngagementGroupingListComboBox.TabStop = false;
				_groupingsPage_EngagementGroupingListComboBox.SelectedIndexChanged += new System.EventHandler(GroupingsPage_EngagementGroupingListComboBox_SelectedIndexChanged);
				// 
				// _csaPage_TaxVendorComboBox
				// 
				_csaPage_TaxVendorComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_TaxVendorComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxVendorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_TaxVendorComboBox.Enabled = false;
				_csaPage_TaxVendorComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_TaxVendorComboBox, new int[] {});
				_csaPage_TaxVendorComboBox.Location = new System.Drawing.Point(96, 48);
				_csaPage_TaxVendorComboBox.Name = "_csaPage_TaxVendorComboBox";
				_csaPage_TaxVendorComboBox.Size = new System.Drawing.Size(241, 21);
				_csaPage_TaxVendorComboBox.TabIndex = 3402;
				_csaPage_TaxVendorComboBox.TabStop = false;
				_csaPage_TaxVendorComboBox.SelectedIndexChanged += new System.EventHandler(CsaPage_TaxVendorComboBox_SelectedIndexChanged);
				// 
				// _csaPage_TaxYearComboBox
				// 
				_csaPage_TaxYearComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_TaxYearComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_TaxYearComboBox.Enabled = false;
				_csaPage_TaxYearComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_TaxYearComboBox, new int[] {});
				_csaPage_TaxYearComboBox.Location = new System.Drawing.Point(96, 96);
				_csaPage_TaxYearComboBox.Name = "_csaPage_TaxYearComboBox";
				_csaPage_TaxYearComboBox.Size = new System.Drawing.Size(241, 21);
				_csaPage_TaxYearComboBox.TabIndex = 3404;
				_csaPage_TaxYearComboBox.TabStop = false;
				// 
				// _csaPage_TaxEntityComboBox
				// 
				_csaPage_TaxEntityComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_TaxEntityComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxEntityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_TaxEntityComboBox.Enabled = false;
				_csaPage_TaxEntityComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_TaxEntityComboBox, new int[] {});
				_csaPage_TaxEntityComboBox.Location = new System.Drawing.Point(96, 72);
				_csaPage_TaxEntityComboBox.Name = "_csaPage_TaxEntityComboBox";
				_csaPage_TaxEntityComboBox.Size = new System.Drawing.Size(241, 21);
				_csaPage_TaxEntityComboBox.TabIndex = 3403;
				_csaPage_TaxEntityComboBox.TabStop = false;
				_csaPage_TaxEntityComboBox.SelectedIndexChanged += new System.EventHandler(CsaPage_TaxEntityComboBox_SelectedIndexChanged);
				// 
				// _csaPage_BalanceTypeComboBox
				// 
				_csaPage_BalanceTypeComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_BalanceTypeComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_BalanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_BalanceTypeComboBox.Enabled = false;
				_csaPage_BalanceTypeComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_BalanceTypeComboBox, new int[] {});
				_csaPage_BalanceTypeComboBox.Location = new System.Drawing.Point(371, 112);
				_csaPage_BalanceTypeComboBox.Name = "_csaPage_BalanceTypeComboBox";
				_csaPage_BalanceTypeComboBox.Size = new System.Drawing.Size(200, 21);
				_csaPage_BalanceTypeComboBox.TabIndex = 3131;
				// 
				// _csaPage_RoundByComboBox
				// 
				_csaPage_RoundByComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_RoundByComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_RoundByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_RoundByComboBox.Enabled = false;
				_csaPage_RoundByComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_RoundByComboBox, new int[] {});
				_csaPage_RoundByComboBox.Location = new System.Drawing.Point(152, 16);
				_csaPage_RoundByComboBox.Name = "_csaPage_RoundByComboBox";
				_csaPage_RoundByComboBox.Size = new System.Drawing.Size(169, 21);
				_csaPage_RoundByComboBox.TabIndex = 3121;
				_csaPage_RoundByComboBox.SelectedIndexChanged += new System.EventHandler(CsaPage_RoundByComboBox_SelectedIndexChanged);
				// 
				// _csaPage_RoundingAccountComboBox
				// 
				_csaPage_RoundingAccountComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_RoundingAccountComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_RoundingAccountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_RoundingAccountComboBox.Enabled = false;
				_csaPage_RoundingAccountComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_RoundingAccountComboBox, new int[] {});
				_csaPage_RoundingAccountComboBox.Location = new System.Drawing.Point(152, 40);
				_csaPage_RoundingAccountComboBox.Name = "_csaPage_RoundingAccountComboBox";
				_csaPage_RoundingAccountComboBox.Size = new System.Drawing.Size(169, 21);
				_csaPage_RoundingAccountComboBox.TabIndex = 3122;
				_csaPage_RoundingAccountComboBox.TabStop = false;
				_csaPage_RoundingAccountComboBox.SelectedIndexChanged += new System.EventHandler(CsaPage_RoundingAccountComboBox_SelectedIndexChanged);
				// 
				// _csaPage_EngagementTrialBalanceComboBox
				// 
				_csaPage_EngagementTrialBalanceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_csaPage_EngagementTrialBalanceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_EngagementTrialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_csaPage_EngagementTrialBalanceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_csaPage_EngagementTrialBalanceComboBox, new int[] {});
				_csaPage_EngagementTrialBalanceComboBox.Location = new System.Drawing.Point(179, 24);
				_csaPage_EngagementTrialBalanceComboBox.Name = "_csaPage_EngagementTrialBalanceComboBox";
				_csaPage_EngagementTrialBalanceComboBox.Size = new System.Drawing.Size(393, 21);
				_csaPage_EngagementTrialBalanceComboBox.TabIndex = 3001;
				_csaPage_EngagementTrialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(CsaPage_EngagementTrialBalanceComboBox_SelectedIndexChanged);
				// 
				// _galdalinTbPage_EngagementTrialBalanceComboBox
				// 
				_galdalinTbPage_EngagementTrialBalanceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_galdalinTbPage_EngagementTrialBalanceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_EngagementTrialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_galdalinTbPage_EngagementTrialBalanceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_galdalinTbPage_EngagementTrialBalanceComboBox, new int[] {});
				_galdalinTbPage_EngagementTrialBalanceComboBox.Location = new System.Drawing.Point(281, 16);
				_galdalinTbPage_EngagementTrialBalanceComboBox.Name = "_galdalinTbPage_EngagementTrialBalanceComboBox";
				_galdalinTbPage_EngagementTrialBalanceComboBox.Size = new System.Drawing.Size(265, 21);
				_galdalinTbPage_EngagementTrialBalanceComboBox.TabIndex = 6001;
				_galdalinTbPage_EngagementTrialBalanceComboBox.TabStop = false;
				_galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(GaldalinTbPage_EngagementTrialBalanceComboBox_SelectedIndexChanged);
				_galdalinTbPage_EngagementTrialBalanceComboBox.TextChanged += new System.EventHandler(GaldalinTbPage_EngagementTrialBalanceComboBox_TextChanged);
				// 
				// _galdalinTbPage_CurrentPeriodComboBox
				// 
				_galdalinTbPage_CurrentPeriodComboBox.BackColor = System.Drawing.SystemColors.Window;
				_galdalinTbPage_CurrentPeriodComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_CurrentPeriodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_galdalinTbPage_CurrentPeriodComboBox.Enabled = false;
				_galdalinTbPage_CurrentPeriodComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_galdalinTbPage_CurrentPeriodComboBox, new int[] {});
				_galdalinTbPage_CurrentPeriodComboBox.Location = new System.Drawing.Point(281, 23);
				_galdalinTbPage_CurrentPeriodComboBox.Name = "_galdalinTbPage_CurrentPeriodComboBox";
				_galdalinTbPage_CurrentPeriodComboBox.Size = new System.Drawing.Size(265, 21);
				_galdalinTbPage_CurrentPeriodComboBox.TabIndex = 6101;
				_galdalinTbPage_CurrentPeriodComboBox.TabStop = false;
				_galdalinTbPage_CurrentPeriodComboBox.SelectedIndexChanged += new System.EventHandler(GaldalinTbPage_CurrentPeriodComboBox_SelectedIndexChanged);
				// 
				// _textFilePage_EngagementTrialBalanceComboBox
				// 
				_textFilePage_EngagementTrialBalanceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_textFilePage_EngagementTrialBalanceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_EngagementTrialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_textFilePage_EngagementTrialBalanceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_textFilePage_EngagementTrialBalanceComboBox, new int[] {});
				_textFilePage_EngagementTrialBalanceComboBox.Location = new System.Drawing.Point(281, 16);
				_textFilePage_EngagementTrialBalanceComboBox.Name = "_textFilePage_EngagementTrialBalanceComboBox";
				_textFilePage_EngagementTrialBalanceComboBox.Size = new System.Drawing.Size(265, 21);
				_textFilePage_EngagementTrialBalanceComboBox.TabIndex = 7100;
				_textFilePage_EngagementTrialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(TextFilePage_EngagementTrialBalanceComboBox_SelectedIndexChanged);
				// 
				// _accountsPage_RoundingAccountComboBox
				// 
				_accountsPage_RoundingAccountComboBox.BackColor = System.Drawing.SystemColors.Window;
				_accountsPage_RoundingAccountComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_RoundingAccountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_accountsPage_RoundingAccountComboBox.DropDownWidth = 300;
				_accountsPage_RoundingAccountComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_accountsPage_RoundingAccountComboBox, new int[] {});
				_accountsPage_RoundingAccountComboBox.Location = new System.Drawing.Point(144, 40);
				_accountsPage_RoundingAccountComboBox.Name = "_accountsPage_RoundingAccountComboBox";
				_accountsPage_RoundingAccountComboBox.Size = new System.Drawing.Size(105, 21);
				_accountsPage_RoundingAccountComboBox.TabIndex = 1302;
				_accountsPage_RoundingAccountComboBox.TabStop = false;
				_accountsPage_RoundingAccountComboBox.SelectionChangeCommitted += new System.EventHandler(AccountsPage_RoundingAccountComboBox_SelectionChangeCommitted);
				// 
				// _accountsPage_RoundByComboBox
				// 
				_accountsPage_RoundByComboBox.BackColor = System.Drawing.SystemColors.Window;
				_accountsPage_RoundByComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_RoundByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_accountsPage_RoundByComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_accountsPage_RoundByComboBox, new int[] {});
				_accountsPage_RoundByComboBox.Location = new System.Drawing.Point(144, 16);
				_accountsPage_RoundByComboBox.Name = "_accountsPage_RoundByComboBox";
				_accountsPage_RoundByComboBox.Size = new System.Drawing.Size(105, 21);
				_accountsPage_RoundByComboBox.TabIndex = 1301;
				_accountsPage_RoundByComboBox.SelectedIndexChanged += new System.EventHandler(AccountsPage_RoundByComboBox_SelectedIndexChanged);
				// 
				// _accountsPage_EngagementTrialBalanceComboBox
				// 
				_accountsPage_EngagementTrialBalanceComboBox.BackColor = System.Drawing.SystemColors.Window;
				_accountsPage_EngagementTrialBalanceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_EngagementTrialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				_accountsPage_EngagementTrialBalanceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_listBoxComboBoxHelper.SetItemData(_accountsPage_EngagementTrialBalanceComboBox, new int[] {});
				_accountsPage_EngagementTrialBalanceComboBox.Location = new System.Drawing.Point(168, 24);
				_accountsPage_EngagementTrialBalanceComboBox.Name = "_accountsPage_EngagementTrialBalanceComboBox";
				_accountsPage_EngagementTrialBalanceComboBox.Size = new System.Drawing.Size(376, 21);
				_accountsPage_EngagementTrialBalanceComboBox.TabIndex = 1000;
				_accountsPage_EngagementTrialBalanceComboBox.TabStop = false;
				_accountsPage_EngagementTrialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(AccountsPage_EngagementTrialBalanceComboBox_SelectedIndexChanged);
				// 
				// _syvofenPage_ClientFileBrowseButton
				// 
				_syvofenPage_ClientFileBrowseButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_syvofenPage_ClientFileBrowseButton, true);
				_syvofenPage_ClientFileBrowseButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_syvofenPage_ClientFileBrowseButton, null);
				_commandButtonHelper.SetDownPicture(_syvofenPage_ClientFileBrowseButton, null);
				_syvofenPage_ClientFileBrowseButton.Enabled = false;
				_syvofenPage_ClientFileBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_ClientFileBrowseButton.Location = new System.Drawing.Point(494, 49);
				_commandButtonHelper.SetMaskColor(_syvofenPage_ClientFileBrowseButton, System.Drawing.Color.Silver);
				_syvofenPage_ClientFileBrowseButton.Name = "_syvofenPage_ClientFileBrowseButton";
				_syvofenPage_ClientFileBrowseButton.Size = new System.Drawing.Size(63, 20);
				_commandButtonHelper.SetStyle(_syvofenPage_ClientFileBrowseButton, 0);
				_syvofenPage_ClientFileBrowseButton.TabIndex = 2002;
				_syvofenPage_ClientFileBrowseButton.Text = "Browse...";
				_syvofenPage_ClientFileBrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_syvofenPage_ClientFileBrowseButton.UseVisualStyleBackColor = false;
				_syvofenPage_ClientFileBrowseButton.Click += new System.EventHandler(SyvofenPage_ClientFileBrowseButton_Click);
				// 
				// _groupingsPage_CollapseButton
				// 
				_groupingsPage_CollapseButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_CollapseButton, true);
				_groupingsPage_CollapseButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_CollapseButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_CollapseButton, null);
				_groupingsPage_CollapseButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_CollapseButton.Location = new System.Drawing.Point(472, 280);
				_commandButtonHelper.SetMaskColor(_groupingsPage_CollapseButton, System.Drawing.Color.Silver);
				_groupingsPage_CollapseButton.Name = "_groupingsPage_CollapseButton";
				_groupingsPage_CollapseButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_CollapseButton, 0);
				_groupingsPage_CollapseButton.TabIndex = 4110;
				_groupingsPage_CollapseButton.Text = "Collapse All";
				_groupingsPage_CollapseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_CollapseButton.UseVisualStyleBackColor = false;
				_groupingsPage_CollapseButton.Click += new System.EventHandler(GroupingsPage_CollapseButton_Click);
				// 
				// _groupingsPage_ExpandButton
				// 
				_groupingsPage_ExpandButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_ExpandButton, true);
				_groupingsPage_ExpandButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_ExpandButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_ExpandButton, null);
				_groupingsPage_ExpandButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_ExpandButton.Location = new System.Drawing.Point(376, 280);
				_commandButtonHelper.SetMaskColor(_groupingsPage_ExpandButton, System.Drawing.Color.Silver);
				_groupingsPage_ExpandButton.Name = "_groupingsPage_ExpandButton";
				_groupingsPage_ExpandButton.Size = new System.Drawing.Size(89, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_ExpandButton, 0);
				_groupingsPage_ExpandButton.TabIndex = 4109;
				_groupingsPage_ExpandButton.Text = "Expand All";
				_groupingsPage_ExpandButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_ExpandButton.UseVisualStyleBackColor = false;
				_groupingsPage_ExpandButton.Click += new System.EventHandler(GroupingsPage_ExpandButton_Click);
				// 
				// _groupingsPage_SaveMapFileButton
				// 
				_groupingsPage_SaveMapFileButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_SaveMapFileButton, true);
				_groupingsPage_SaveMapFileButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_SaveMapFileButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_SaveMapFileButton, null);
				_groupingsPage_SaveMapFileButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_SaveMapFileButton.Location = new System.Drawing.Point(176, 280);
				_commandButtonHelper.SetMaskColor(_groupingsPage_SaveMapFileButton, System.Drawing.Color.Silver);
				_groupingsPage_SaveMapFileButton.Name = "_groupingsPage_SaveMapFileButton";
				_groupingsPage_SaveMapFileButton.Size = new System.Drawing.Size(121, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_SaveMapFileButton, 0);
				_groupingsPage_SaveMapFileButton.TabIndex = 4104;
				_groupingsPage_SaveMapFileButton.Text = "Save Mapping to File";
				_groupingsPage_SaveMapFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_SaveMapFileButton.UseVisualStyleBackColor = false;
				_groupingsPage_SaveMapFileButton.Click += new System.EventHandler(GroupingsPage_SaveMapFileButton_Click);
				// 
				// _groupingsPage_LoadMapFileButton
				// 
				_groupingsPage_LoadMapFileButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_LoadMapFileButton, true);
				_groupingsPage_LoadMapFileButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_LoadMapFileButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_LoadMapFileButton, null);
				_groupingsPage_LoadMapFileButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_LoadMapFileButton.Location = new System.Drawing.Point(34, 280);
				_commandButtonHelper.SetMaskColor(_groupingsPage_LoadMapFileButton, System.Drawing.Color.Silver);
				_groupingsPage_LoadMapFileButton.Name = "_groupingsPage_LoadMapFileButton";
				_groupingsPage_LoadMapFileButton.Size = new System.Drawing.Size(138, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_LoadMapFileButton, 0);
				_groupingsPage_LoadMapFileButton.TabIndex = 4103;
				_groupingsPage_LoadMapFileButton.Text = "Load Mapping from File";
				_groupingsPage_LoadMapFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_LoadMapFileButton.UseVisualStyleBackColor = false;
				_groupingsPage_LoadMapFileButton.Click += new System.EventHandler(GroupingsPage_LoadMapFileButton_Click);
				// 
				// _groupingsPage_RightButton
				// 
				_groupingsPage_RightButton.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_RightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_RightButton, true);
				_groupingsPage_RightButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_RightButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_RightButton, null);
				_groupingsPage_RightButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				_groupingsPage_RightButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_RightButton.Location = new System.Drawing.Point(296, 160);
				_commandButtonHelper.SetMaskColor(_groupingsPage_RightButton, System.Drawing.Color.Silver);
				_groupingsPage_RightButton.Name = "_groupingsPage_RightButton";
				_groupingsPage_RightButton.Size = new System.Drawing.Size(25, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_RightButton, 1);
				_groupingsPage_RightButton.TabIndex = 4106;
				_groupingsPage_RightButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_RightButton.UseVisualStyleBackColor = false;
				_groupingsPage_RightButton.Click += new System.EventHandler(GroupingsPage_RightButton_Click);
				// 
				// _groupingsPage_LeftButton
				// 
				_groupingsPage_LeftButton.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_LeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
				_commandButtonHelper.SetCorrectEventsBehavior(_groupingsPage_LeftButton, true);
				_groupingsPage_LeftButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_groupingsPage_LeftButton, null);
				_commandButtonHelper.SetDownPicture(_groupingsPage_LeftButton, null);
				_groupingsPage_LeftButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				_groupingsPage_LeftButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_LeftButton.Location = new System.Drawing.Point(296, 184);
				_commandButtonHelper.SetMaskColor(_groupingsPage_LeftButton, System.Drawing.Color.Silver);
				_groupingsPage_LeftButton.Name = "_groupingsPage_LeftButton";
				_groupingsPage_LeftButton.Size = new System.Drawing.Size(25, 25);
				_commandButtonHelper.SetStyle(_groupingsPage_LeftButton, 1);
				_groupingsPage_LeftButton.TabIndex = 4107;
				_groupingsPage_LeftButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_groupingsPage_LeftButton.UseVisualStyleBackColor = false;
				_groupingsPage_LeftButton.Click += new System.EventHandler(GroupingsPage_LeftButton_Click);
				// 
				// _csaPage_ClientFileBrowseButton
				// 
				_csaPage_ClientFileBrowseButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_csaPage_ClientFileBrowseButton, true);
				_csaPage_ClientFileBrowseButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_csaPage_ClientFileBrowseButton, null);
				_commandButtonHelper.SetDownPicture(_csaPage_ClientFileBrowseButton, null);
				_csaPage_ClientFileBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_ClientFileBrowseButton.Location = new System.Drawing.Point(505, 48);
				_commandButtonHelper.SetMaskColor(_csaPage_ClientFileBrowseButton, System.Drawing.Color.Silver);
				_csaPage_ClientFileBrowseButton.Name = "_csaPage_ClientFileBrowseButton";
				_csaPage_ClientFileBrowseButton.Size = new System.Drawing.Size(63, 20);
				_commandButtonHelper.SetStyle(_csaPage_ClientFileBrowseButton, 0);
				_csaPage_ClientFileBrowseButton.TabIndex = 3002;
				_csaPage_ClientFileBrowseButton.Text = "Browse...";
				_csaPage_ClientFileBrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_csaPage_ClientFileBrowseButton.UseVisualStyleBackColor = false;
				_csaPage_ClientFileBrowseButton.Click += new System.EventHandler(CsaPage_ClientBrowseFileButton_Click);
				// 
				// _galdalinTbPage_ClientFileBrowseButton
				// 
				_galdalinTbPage_ClientFileBrowseButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_galdalinTbPage_ClientFileBrowseButton, true);
				_galdalinTbPage_ClientFileBrowseButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_galdalinTbPage_ClientFileBrowseButton, null);
				_commandButtonHelper.SetDownPicture(_galdalinTbPage_ClientFileBrowseButton, null);
				_galdalinTbPage_ClientFileBrowseButton.Enabled = false;
				_galdalinTbPage_ClientFileBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_ClientFileBrowseButton.Location = new System.Drawing.Point(474, 48);
				_commandButtonHelper.SetMaskColor(_galdalinTbPage_ClientFileBrowseButton, System.Drawing.Color.Silver);
				_galdalinTbPage_ClientFileBrowseButton.Name = "_galdalinTbPage_ClientFileBrowseButton";
				_galdalinTbPage_ClientFileBrowseButton.Size = new System.Drawing.Size(71, 20);
				_commandButtonHelper.SetStyle(_galdalinTbPage_ClientFileBrowseButton, 0);
				_galdalinTbPage_ClientFileBrowseButton.TabIndex = 6002;
				_galdalinTbPage_ClientFileBrowseButton.TabStop = false;
				_galdalinTbPage_ClientFileBrowseButton.Text = "Browse...";
				_galdalinTbPage_ClientFileBrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_galdalinTbPage_ClientFileBrowseButton.UseVisualStyleBackColor = false;
				_galdalinTbPage_ClientFileBrowseButton.Click += new System.EventHandler(GaldalinTbPage_ClientFileBrowseButton_Click);
				// 
				// _textFilePage_ClientFileBrowseButton
				// 
				_textFilePage_ClientFileBrowseButton.BackColor = System.Drawing.SystemColors.Control;
				_commandButtonHelper.SetCorrectEventsBehavior(_textFilePage_ClientFileBrowseButton, true);
				_textFilePage_ClientFileBrowseButton.Cursor = System.Windows.Forms.Cursors.Default;
				_commandButtonHelper.SetDisabledPicture(_textFilePage_ClientFileBrowseButton, null);
				_commandButtonHelper.SetDownPicture(_textFilePage_ClientFileBrowseButton, null);
				_textFilePage_ClientFileBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_ClientFileBrowseButton.Location = new System.Drawing.Point(480, 48);
				_commandButtonHelper.SetMaskColor(_textFilePage_ClientFileBrowseButton, System.Drawing.Color.Silver);
				_textFilePage_ClientFileBrowseButton.Name = "_textFilePage_ClientFileBrowseButton";
				_textFilePage_ClientFileBrowseButton.Size = new System.Drawing.Size(65, 20);
				_commandButtonHelper.SetStyle(_textFilePage_ClientFileBrowseButton, 0);
				_textFilePage_ClientFileBrowseButton.TabIndex = 7101;
				_textFilePage_ClientFileBrowseButton.Text = "Browse...";
				_textFilePage_ClientFileBrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				_textFilePage_ClientFileBrowseButton.UseVisualStyleBackColor = false;
				_textFilePage_ClientFileBrowseButton.Click += new System.EventHandler(TextFilePage_ClientFileBrowseButton_Click);
				// 
				// _thirdPartyTabControl
				// 
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page0_Empty);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page1_SyvofenPage);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page2_GroupingsPage);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page3_OBSOLETE);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page4_OBSOLETE);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page5_OBSOLETE);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page6_CsaPage);
				_thirdPartyTabControl.Controls.Add(_thirdPartyTab_Page7_OBSOLETE);
				_thirdPartyTabControl.ItemSize = new System.Drawing.Size(58, 18);
				_thirdPartyTabControl.Location = new System.Drawing.Point(0, -21);
				_thirdPartyTabControl.Multiline = true;
				_thirdPartyTabControl.Name = "_thirdPartyTabControl";
				_thirdPartyTabControl.SelectedIndex = 0;
				_thirdPartyTabControl.Size = new System.Drawing.Size(632, 453);
				_thirdPartyTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
				_thirdPartyTabControl.TabIndex = 300;
				_thirdPartyTabControl.TabStop = false;
				_thirdPartyTabControl.Visible = false;
				// 
				// _thirdPartyTab_Page0_Empty
				// 
				_thirdPartyTab_Page0_Empty.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page0_Empty.Name = "_thirdPartyTab_Page0_Empty";
				_thirdPartyTab_Page0_Empty.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page0_Empty.TabIndex = 300;
				_thirdPartyTab_Page0_Empty.Text = "_ThirdPartyTab_Page0_Empty";
				// 
				// _thirdPartyTab_Page1_SyvofenPage
				// 
				_thirdPartyTab_Page1_SyvofenPage.Controls.Add(_syvofenPage_ImportFileGroupBox);
				_thirdPartyTab_Page1_SyvofenPage.Controls.Add(_syvofenPage_ChartOfAccountsGroupBox);
				_thirdPartyTab_Page1_SyvofenPage.Controls.Add(_syvofenPage_TaxInfoGroupBox);
				_thirdPartyTab_Page1_SyvofenPage.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page1_SyvofenPage.Name = "_thirdPartyTab_Page1_SyvofenPage";
				_thirdPartyTab_Page1_SyvofenPage.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page1_SyvofenPage.TabIndex = 301;
				_thirdPartyTab_Page1_SyvofenPage.Text = "_ThirdPartyTab_Page1_SyvofenPage";
				// 
				// _syvofenPage_ImportFileGroupBox
				// 
				_syvofenPage_ImportFileGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_ClientFileBrowseButton);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_EntityComboBox);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_FileNameTextBox);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_EngagementTrialBalanceComboBox);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_EntityLabel);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_FileNameLabel);
				_syvofenPage_ImportFileGroupBox.Controls.Add(_syvofenPage_TrialBalanceLabel);
				_syvofenPage_ImportFileGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_ImportFileGroupBox.Location = new System.Drawing.Point(8, 12);
				_syvofenPage_ImportFileGroupBox.Name = "_syvofenPage_ImportFileGroupBox";
				_syvofenPage_ImportFileGroupBox.Size = new System.Drawing.Size(577, 104);
				_syvofenPage_ImportFileGroupBox.TabIndex = 0;
				_syvofenPage_ImportFileGroupBox.TabStop = false;
				_syvofenPage_ImportFileGroupBox.Text = "Import file  ";
				// 
				// _syvofenPage_FileNameTextBox
				// 
				_syvofenPage_FileNameTextBox.AcceptsReturn = true;
				_syvofenPage_FileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
				_syvofenPage_FileNameTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
				_syvofenPage_FileNameTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_syvofenPage_FileNameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_syvofenPage_FileNameTextBox.Location = new System.Drawing.Point(232, 49);
				_syvofenPage_FileNameTextBox.MaxLength = 0;
				_syvofenPage_FileNameTextBox.Multiline = true;
				_syvofenPage_FileNameTextBox.Name = "_syvofenPage_FileNameTextBox";
				_syvofenPage_FileNameTextBox.ReadOnly = true;
				_syvofenPage_FileNameTextBox.Size = new System.Drawing.Size(257, 20);
				_syvofenPage_FileNameTextBox.TabIndex = 2004;
				_syvofenPage_FileNameTextBox.TabStop = false;
				// 
				// _syvofenPage_EntityLabel
				// 
				_syvofenPage_EntityLabel.AutoSize = true;
				_syvofenPage_EntityLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_EntityLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_EntityLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_EntityLabel.Location = new System.Drawing.Point(16, 76);
				_syvofenPage_EntityLabel.Name = "_syvofenPage_EntityLabel";
				_syvofenPage_EntityLabel.Size = new System.Drawing.Size(88, 13);
				_syvofenPage_EntityLabel.TabIndex = 2005;
				_syvofenPage_EntityLabel.Text = "SyvoFen entity:";
				// 
				// _syvofenPage_FileNameLabel
				// 
				_syvofenPage_FileNameLabel.AutoSize = true;
				_syvofenPage_FileNameLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_FileNameLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_FileNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_FileNameLabel.Location = new System.Drawing.Point(16, 53);
				_syvofenPage_FileNameLabel.Name = "_syvofenPage_FileNameLabel";
				_syvofenPage_FileNameLabel.Size = new System.Drawing.Size(132, 13);
				_syvofenPage_FileNameLabel.TabIndex = 2006;
				_syvofenPage_FileNameLabel.Text = "SyvoFen client file (*.ac):";
				// 
				// _syvofenPage_TrialBalanceLabel
				// 
				_syvofenPage_TrialBalanceLabel.AutoSize = true;
				_syvofenPage_TrialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_TrialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_TrialBalanceLabel.Location = new System.Drawing.Point(16, 28);
				_syvofenPage_TrialBalanceLabel.Name = "_syvofenPage_TrialBalanceLabel";
				_syvofenPage_TrialBalanceLabel.Size = new System.Drawing.Size(130, 13);
				_syvofenPage_TrialBalanceLabel.TabIndex = 2007;
				_syvofenPage_TrialBalanceLabel.Text = "Engagement trial balance:";
				// 
				// _syvofenPage_ChartOfAccountsGroupBox
				// 
				_syvofenPage_ChartOfAccountsGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_CurrentPeriodBalanceTypeComboBox);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_RoundingGroupBox);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_AppendOverwriteGroupBox);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_PeriodSequenceComboBox);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_CurrentPeriodComboBox);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_CurrentPeriodBalanceTypeLabel);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_PeriodSequenceLabel);
				_syvofenPage_ChartOfAccountsGroupBox.Controls.Add(_syvofenPage_CurrentPeriodLabel);
				_syvofenPage_ChartOfAccountsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_ChartOfAccountsGroupBox.Location = new System.Drawing.Point(8, 116);
				_syvofenPage_ChartOfAccountsGroupBox.Name = "_syvofenPage_ChartOfAccountsGroupBox";
				_syvofenPage_ChartOfAccountsGroupBox.Size = new System.Drawing.Size(577, 161);
				_syvofenPage_ChartOfAccountsGroupBox.TabIndex = 1;
				_syvofenPage_ChartOfAccountsGroupBox.TabStop = false;
				_syvofenPage_ChartOfAccountsGroupBox.Text = "Chart of accounts information  ";
				// 
				// _syvofenPage_RoundingGroupBox
				// 
				_syvofenPage_RoundingGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_RoundingGroupBox.Controls.Add(_syvofenPage_RoundByComboBox);
				_syvofenPage_RoundingGroupBox.Controls.Add(_syvofenPage_RoundingAccountComboBox);
				_syvofenPage_RoundingGroupBox.Controls.Add(_syvofenPage_RoundByLabel);
				_syvofenPage_RoundingGroupBox.Controls.Add(_syvofenPage_RoundingAccountLabel);
				_syvofenPage_RoundingGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_RoundingGroupBox.Location = new System.Drawing.Point(232, 72);
				_syvofenPage_RoundingGroupBox.Name = "_syvofenPage_RoundingGroupBox";
				_syvofenPage_RoundingGroupBox.Size = new System.Drawing.Size(329, 73);
				_syvofenPage_RoundingGroupBox.TabIndex = 2300;
				_syvofenPage_RoundingGroupBox.TabStop = false;
				// 
				// _syvofenPage_RoundByLabel
				// 
				_syvofenPage_RoundByLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_RoundByLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_RoundByLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_RoundByLabel.Location = new System.Drawing.Point(8, 22);
				_syvofenPage_RoundByLabel.Name = "_syvofenPage_RoundByLabel";
				_syvofenPage_RoundByLabel.Size = new System.Drawing.Size(137, 17);
				_syvofenPage_RoundByLabel.TabIndex = 2303;
				_syvofenPage_RoundByLabel.Text = "Round balance to nearest:";
				// 
				// _syvofenPage_RoundingAccountLabel
				// 
				_syvofenPage_RoundingAccountLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_RoundingAccountLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_RoundingAccountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_RoundingAccountLabel.Location = new System.Drawing.Point(8, 44);
				_syvofenPage_RoundingAccountLabel.Name = "_syvofenPage_RoundingAccountLabel";
				_syvofenPage_RoundingAccountLabel.Size = new System.Drawing.Size(129, 17);
				_syvofenPage_RoundingAccountLabel.TabIndex = 2304;
				_syvofenPage_RoundingAccountLabel.Text = "Select rounding account:";
				// 
				// _syvofenPage_AppendOverwriteGroupBox
				// 
				_syvofenPage_AppendOverwriteGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_AppendOverwriteGroupBox.Controls.Add(_syvofenPage_AppendRadioButton);
				_syvofenPage_AppendOverwriteGroupBox.Controls.Add(_syvofenPage_OverwriteRadioButton);
				_syvofenPage_AppendOverwriteGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_AppendOverwriteGroupBox.Location = new System.Drawing.Point(16, 72);
				_syvofenPage_AppendOverwriteGroupBox.Name = "_syvofenPage_AppendOverwriteGroupBox";
				_syvofenPage_AppendOverwriteGroupBox.Size = new System.Drawing.Size(153, 73);
				_syvofenPage_AppendOverwriteGroupBox.TabIndex = 2200;
				_syvofenPage_AppendOverwriteGroupBox.TabStop = false;
				// 
				// _syvofenPage_AppendRadioButton
				// 
				_syvofenPage_AppendRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_AppendRadioButton.Checked = true;
				_syvofenPage_AppendRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_AppendRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_AppendRadioButton.Location = new System.Drawing.Point(16, 16);
				_syvofenPage_AppendRadioButton.Name = "_syvofenPage_AppendRadioButton";
				_syvofenPage_AppendRadioButton.Size = new System.Drawing.Size(89, 25);
				_syvofenPage_AppendRadioButton.TabIndex = 2201;
				_syvofenPage_AppendRadioButton.TabStop = true;
				_syvofenPage_AppendRadioButton.Text = "Append";
				_syvofenPage_AppendRadioButton.UseVisualStyleBackColor = false;
				// 
				// _syvofenPage_OverwriteRadioButton
				// 
				_syvofenPage_OverwriteRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_OverwriteRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_OverwriteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_OverwriteRadioButton.Location = new System.Drawing.Point(16, 40);
				_syvofenPage_OverwriteRadioButton.Name = "_syvofenPage_OverwriteRadioButton";
				_syvofenPage_OverwriteRadioButton.Size = new System.Drawing.Size(97, 17);
				_syvofenPage_OverwriteRadioButton.TabIndex = 2202;
				_syvofenPage_OverwriteRadioButton.Text = "Overwrite";
				_syvofenPage_OverwriteRadioButton.UseVisualStyleBackColor = false;
				// 
				// _syvofenPage_CurrentPeriodBalanceTypeLabel
				// 
				_syvofenPage_CurrentPeriodBalanceTypeLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_CurrentPeriodBalanceTypeLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_CurrentPeriodBalanceTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_CurrentPeriodBalanceTypeLabel.Location = new System.Drawing.Point(232, 52);
				_syvofenPage_CurrentPeriodBalanceTypeLabel.Name = "_syvofenPage_CurrentPeriodBalanceTypeLabel";
				_syvofenPage_CurrentPeriodBalanceTypeLabel.Size = new System.Drawing.Size(160, 25);
				_syvofenPage_CurrentPeriodBalanceTypeLabel.TabIndex = 2301;
				_syvofenPage_CurrentPeriodBalanceTypeLabel.Text = "Current period balance type:";
				// 
				// _syvofenPage_PeriodSequenceLabel
				// 
				_syvofenPage_PeriodSequenceLabel.AutoSize = true;
				_syvofenPage_PeriodSequenceLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_PeriodSequenceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_PeriodSequenceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_PeriodSequenceLabel.Location = new System.Drawing.Point(16, 24);
				_syvofenPage_PeriodSequenceLabel.Name = "_syvofenPage_PeriodSequenceLabel";
				_syvofenPage_PeriodSequenceLabel.Size = new System.Drawing.Size(90, 13);
				_syvofenPage_PeriodSequenceLabel.TabIndex = 2302;
				_syvofenPage_PeriodSequenceLabel.Text = "Period sequence:";
				// 
				// _syvofenPage_CurrentPeriodLabel
				// 
				_syvofenPage_CurrentPeriodLabel.AutoSize = true;
				_syvofenPage_CurrentPeriodLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_CurrentPeriodLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_CurrentPeriodLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_CurrentPeriodLabel.Location = new System.Drawing.Point(232, 24);
				_syvofenPage_CurrentPeriodLabel.Name = "_syvofenPage_CurrentPeriodLabel";
				_syvofenPage_CurrentPeriodLabel.Size = new System.Drawing.Size(76, 13);
				_syvofenPage_CurrentPeriodLabel.TabIndex = 2303;
				_syvofenPage_CurrentPeriodLabel.Text = "Current period:";
				// 
				// _syvofenPage_TaxInfoGroupBox
				// 
				_syvofenPage_TaxInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxEntityComboBox);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxVendorComboBox);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_ConvertTaxCodeCheckBox);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxYearComboBox);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_GifiCodeComboBox);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxEntityLabel);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxVendorLabel);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_TaxYearLabel);
				_syvofenPage_TaxInfoGroupBox.Controls.Add(_syvofenPage_GifiCodeLabel);
				_syvofenPage_TaxInfoGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_TaxInfoGroupBox.Location = new System.Drawing.Point(8, 276);
				_syvofenPage_TaxInfoGroupBox.Name = "_syvofenPage_TaxInfoGroupBox";
				_syvofenPage_TaxInfoGroupBox.Size = new System.Drawing.Size(577, 145);
				_syvofenPage_TaxInfoGroupBox.TabIndex = 2;
				_syvofenPage_TaxInfoGroupBox.TabStop = false;
				_syvofenPage_TaxInfoGroupBox.Text = "Tax information  ";
				// 
				// _syvofenPage_ConvertTaxCodeCheckBox
				// 
				_syvofenPage_ConvertTaxCodeCheckBox.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_ConvertTaxCodeCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_ConvertTaxCodeCheckBox.Enabled = false;
				_syvofenPage_ConvertTaxCodeCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_ConvertTaxCodeCheckBox.Location = new System.Drawing.Point(16, 24);
				_syvofenPage_ConvertTaxCodeCheckBox.Name = "_syvofenPage_ConvertTaxCodeCheckBox";
				_syvofenPage_ConvertTaxCodeCheckBox.Size = new System.Drawing.Size(433, 17);
				_syvofenPage_ConvertTaxCodeCheckBox.TabIndex = 2400;
				_syvofenPage_ConvertTaxCodeCheckBox.Text = "Convert tax code";
				_syvofenPage_ConvertTaxCodeCheckBox.UseVisualStyleBackColor = false;
				_syvofenPage_ConvertTaxCodeCheckBox.CheckStateChanged += new System.EventHandler(SyvofenPage_ConvertTaxCodeCheckBox_CheckStateChanged);
				// 
				// _syvofenPage_TaxEntityLabel
				// 
				_syvofenPage_TaxEntityLabel.AutoSize = true;
				_syvofenPage_TaxEntityLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_TaxEntityLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxEntityLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_TaxEntityLabel.Location = new System.Drawing.Point(16, 78);
				_syvofenPage_TaxEntityLabel.Name = "_syvofenPage_TaxEntityLabel";
				_syvofenPage_TaxEntityLabel.Size = new System.Drawing.Size(56, 13);
				_syvofenPage_TaxEntityLabel.TabIndex = 2405;
				_syvofenPage_TaxEntityLabel.Text = "Tax entity:";
				// 
				// _syvofenPage_TaxVendorLabel
				// 
				_syvofenPage_TaxVendorLabel.AutoSize = true;
				_syvofenPage_TaxVendorLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_TaxVendorLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxVendorLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_TaxVendorLabel.Location = new System.Drawing.Point(16, 56);
				_syvofenPage_TaxVendorLabel.Name = "_syvofenPage_TaxVendorLabel";
				_syvofenPage_TaxVendorLabel.Size = new System.Drawing.Size(64, 13);
				_syvofenPage_TaxVendorLabel.TabIndex = 2406;
				_syvofenPage_TaxVendorLabel.Text = "Tax vendor:";
				// 
				// _syvofenPage_TaxYearLabel
				// 
				_syvofenPage_TaxYearLabel.AutoSize = true;
				_syvofenPage_TaxYearLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_TaxYearLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_TaxYearLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_TaxYearLabel.Location = new System.Drawing.Point(16, 100);
				_syvofenPage_TaxYearLabel.Name = "_syvofenPage_TaxYearLabel";
				_syvofenPage_TaxYearLabel.Size = new System.Drawing.Size(51, 13);
				_syvofenPage_TaxYearLabel.TabIndex = 2407;
				_syvofenPage_TaxYearLabel.Text = "Tax year:";
				// 
				// _syvofenPage_GifiCodeLabel
				// 
				_syvofenPage_GifiCodeLabel.AutoSize = true;
				_syvofenPage_GifiCodeLabel.BackColor = System.Drawing.SystemColors.Control;
				_syvofenPage_GifiCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_syvofenPage_GifiCodeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_syvofenPage_GifiCodeLabel.Location = new System.Drawing.Point(16, 56);
				_syvofenPage_GifiCodeLabel.Name = "_syvofenPage_GifiCodeLabel";
				_syvofenPage_GifiCodeLabel.Size = new System.Drawing.Size(202, 13);
				_syvofenPage_GifiCodeLabel.TabIndex = 2408;
				_syvofenPage_GifiCodeLabel.Text = "Select Engagement GIFI tax grouping list:";
				_syvofenPage_GifiCodeLabel.Visible = false;
				// 
				// _thirdPartyTab_Page2_GroupingsPage
				// 
				_thirdPartyTab_Page2_GroupingsPage.Controls.Add(_groupingsPage_MappingGroupBox);
				_thirdPartyTab_Page2_GroupingsPage.Controls.Add(_groupingsPage_AccountGroupingsGroupBox);
				_thirdPartyTab_Page2_GroupingsPage.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page2_GroupingsPage.Name = "_thirdPartyTab_Page2_GroupingsPage";
				_thirdPartyTab_Page2_GroupingsPage.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page2_GroupingsPage.TabIndex = 302;
				_thirdPartyTab_Page2_GroupingsPage.Text = "_ThirdPartyTab_Page2_GroupingsPage";
				// 
				// _groupingsPage_MappingGroupBox
				// 
				_groupingsPage_MappingGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_EngagementGroupingsUltraTree);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_ExternalGroupingListComboBox);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_EngagementGroupingListComboBox);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_CollapseButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_ExpandButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_SaveMapFileButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_LoadMapFileButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_ExternalGroupingsListViewControl);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_RightButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_LeftButton);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_SelectExternalGroupingLabel);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_EngagementGroupingLabel);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_ExternalGroupingLabel);
				_groupingsPage_MappingGroupBox.Controls.Add(_groupingsPage_EngagementSelectGroupingLabel);
				_groupingsPage_MappingGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_MappingGroupBox.Location = new System.Drawing.Point(8, 108);
				_groupingsPage_MappingGroupBox.Name = "_groupingsPage_MappingGroupBox";
				_groupingsPage_MappingGroupBox.Size = new System.Drawing.Size(577, 313);
				_groupingsPage_MappingGroupBox.TabIndex = 4100;
				_groupingsPage_MappingGroupBox.TabStop = false;
				_groupingsPage_MappingGroupBox.Text = "Mapping";
				// 
				// _groupingsPage_EngagementGroupingsUltraTree
				// 
				_groupingsPage_EngagementGroupingsUltraTree.AllowDrop = true;
				_groupingsPage_EngagementGroupingsUltraTree.Location = new System.Drawing.Point(320, 88);
				_groupingsPage_EngagementGroupingsUltraTree.Name = "_groupingsPage_EngagementGroupingsUltraTree";
				var withBlock2 = new Infragistics.Win.UltraWinTree.Override();
				withBlock2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
				_groupingsPage_EngagementGroupingsUltraTree.Override = withBlock2;
				_groupingsPage_EngagementGroupingsUltraTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
				_groupingsPage_EngagementGroupingsUltraTree.SelectionBehavior = (Infragistics.Win.UltraWinTree.SelectionBehavior)1;
				_groupingsPage_EngagementGroupingsUltraTree.Size = new System.Drawing.Size(241, 187);
				_groupingsPage_EngagementGroupingsUltraTree.TabIndex = 4108;
				_groupingsPage_EngagementGroupingsUltraTree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(GroupingsPage_EngagementGroupingTreeAfterCollapse);
				_groupingsPage_EngagementGroupingsUltraTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(GroupingsPage_EngagementGroupingTreeAfterExpand);
				_groupingsPage_EngagementGroupingsUltraTree.DragDrop += new System.Windows.Forms.DragEventHandler(GroupingsPage_EngagementGroupingTreeDragDrop);
				_groupingsPage_EngagementGroupingsUltraTree.DragEnter += new System.Windows.Forms.DragEventHandler(GroupingsPage_EngagementGroupingTreeDragEnter);
				_groupingsPage_EngagementGroupingsUltraTree.DragOver += new System.Windows.Forms.DragEventHandler(GroupingsPage_EngagementGroupingTreeDragOver);
				_groupingsPage_EngagementGroupingsUltraTree.DoubleClick += new System.EventHandler(GroupingsPage_EngagementGroupingTreeDoubleClick);
				// 
				// _groupingsPage_SelectExternalGroupingLabel
				// 
				_groupingsPage_SelectExternalGroupingLabel.AutoSize = true;
				_groupingsPage_SelectExternalGroupingLabel.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_SelectExternalGroupingLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_SelectExternalGroupingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_SelectExternalGroupingLabel.Location = new System.Drawing.Point(16, 20);
				_groupingsPage_SelectExternalGroupingLabel.Name = "_groupingsPage_SelectExternalGroupingLabel";
				_groupingsPage_SelectExternalGroupingLabel.Size = new System.Drawing.Size(137, 13);
				_groupingsPage_SelectExternalGroupingLabel.TabIndex = 4111;
				_groupingsPage_SelectExternalGroupingLabel.Text = "Select SyvoFen grouping:";
				// 
				// _groupingsPage_EngagementGroupingLabel
				// 
				_groupingsPage_EngagementGroupingLabel.AutoSize = true;
				_groupingsPage_EngagementGroupingLabel.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_EngagementGroupingLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_EngagementGroupingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_EngagementGroupingLabel.Location = new System.Drawing.Point(320, 74);
				_groupingsPage_EngagementGroupingLabel.Name = "_groupingsPage_EngagementGroupingLabel";
				_groupingsPage_EngagementGroupingLabel.Size = new System.Drawing.Size(114, 13);
				_groupingsPage_EngagementGroupingLabel.TabIndex = 4112;
				_groupingsPage_EngagementGroupingLabel.Text = "Engagement grouping:";
				// 
				// _groupingsPage_ExternalGroupingLabel
				// 
				_groupingsPage_ExternalGroupingLabel.AutoSize = true;
				_groupingsPage_ExternalGroupingLabel.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_ExternalGroupingLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_ExternalGroupingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_ExternalGroupingLabel.Location = new System.Drawing.Point(16, 74);
				_groupingsPage_ExternalGroupingLabel.Name = "_groupingsPage_ExternalGroupingLabel";
				_groupingsPage_ExternalGroupingLabel.Size = new System.Drawing.Size(104, 13);
				_groupingsPage_ExternalGroupingLabel.TabIndex = 4113;
				_groupingsPage_ExternalGroupingLabel.Text = "SyvoFen grouping:";
				// 
				// _groupingsPage_EngagementSelectGroupingLabel
				// 
				_groupingsPage_EngagementSelectGroupingLabel.AutoSize = true;
				_groupingsPage_EngagementSelectGroupingLabel.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_EngagementSelectGroupingLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_EngagementSelectGroupingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_EngagementSelectGroupingLabel.Location = new System.Drawing.Point(16, 52);
				_groupingsPage_EngagementSelectGroupingLabel.Name = "_groupingsPage_EngagementSelectGroupingLabel";
				_groupingsPage_EngagementSelectGroupingLabel.Size = new System.Drawing.Size(147, 13);
				_groupingsPage_EngagementSelectGroupingLabel.TabIndex = 4114;
				_groupingsPage_EngagementSelectGroupingLabel.Text = "Select Engagement grouping:";
				// 
				// _groupingsPage_AccountGroupingsGroupBox
				// 
				_groupingsPage_AccountGroupingsGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_AccountGroupingsGroupBox.Controls.Add(_groupingsPage_MapToOneRadioButton);
				_groupingsPage_AccountGroupingsGroupBox.Controls.Add(_groupingsPage_ConvertAllAndMapRadioButton);
				_groupingsPage_AccountGroupingsGroupBox.Controls.Add(_groupingsPage_ConvertAllRadioButton);
				_groupingsPage_AccountGroupingsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_AccountGroupingsGroupBox.Location = new System.Drawing.Point(8, 12);
				_groupingsPage_AccountGroupingsGroupBox.Name = "_groupingsPage_AccountGroupingsGroupBox";
				_groupingsPage_AccountGroupingsGroupBox.Size = new System.Drawing.Size(577, 89);
				_groupingsPage_AccountGroupingsGroupBox.TabIndex = 4000;
				_groupingsPage_AccountGroupingsGroupBox.TabStop = false;
				_groupingsPage_AccountGroupingsGroupBox.Text = "Account groupings";
				// 
				// _groupingsPage_MapToOneRadioButton
				// 
				_groupingsPage_MapToOneRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_MapToOneRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_MapToOneRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_MapToOneRadioButton.Location = new System.Drawing.Point(16, 64);
				_groupingsPage_MapToOneRadioButton.Name = "_groupingsPage_MapToOneRadioButton";
				_groupingsPage_MapToOneRadioButton.Size = new System.Drawing.Size(548, 17);
				_groupingsPage_MapToOneRadioButton.TabIndex = 4003;
				_groupingsPage_MapToOneRadioButton.TabStop = true;
				_groupingsPage_MapToOneRadioButton.Text = "Map to one Engagement grouping";
				_groupingsPage_MapToOneRadioButton.UseVisualStyleBackColor = false;
				_groupingsPage_MapToOneRadioButton.CheckedChanged += new System.EventHandler(GroupingsPage_MapToOneRadioButton_CheckChanged);
				// 
				// _groupingsPage_ConvertAllAndMapRadioButton
				// 
				_groupingsPage_ConvertAllAndMapRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_ConvertAllAndMapRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_ConvertAllAndMapRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_ConvertAllAndMapRadioButton.Location = new System.Drawing.Point(16, 40);
				_groupingsPage_ConvertAllAndMapRadioButton.Name = "_groupingsPage_ConvertAllAndMapRadioButton";
				_groupingsPage_ConvertAllAndMapRadioButton.Size = new System.Drawing.Size(555, 17);
				_groupingsPage_ConvertAllAndMapRadioButton.TabIndex = 4002;
				_groupingsPage_ConvertAllAndMapRadioButton.TabStop = true;
				_groupingsPage_ConvertAllAndMapRadioButton.Text = "Convert all SyvoFen groupings and map to one Engagement grouping";
				_groupingsPage_ConvertAllAndMapRadioButton.UseVisualStyleBackColor = false;
				_groupingsPage_ConvertAllAndMapRadioButton.CheckedChanged += new System.EventHandler(GroupingsPage_ConvertAllAndMapRadioButton_CheckedChanged);
				// 
				// _groupingsPage_ConvertAllRadioButton
				// 
				_groupingsPage_ConvertAllRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_groupingsPage_ConvertAllRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_groupingsPage_ConvertAllRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_groupingsPage_ConvertAllRadioButton.Location = new System.Drawing.Point(16, 16);
				_groupingsPage_ConvertAllRadioButton.Name = "_groupingsPage_ConvertAllRadioButton";
				_groupingsPage_ConvertAllRadioButton.Size = new System.Drawing.Size(545, 17);
				_groupingsPage_ConvertAllRadioButton.TabIndex = 4001;
				_groupingsPage_ConvertAllRadioButton.TabStop = true;
				_groupingsPage_ConvertAllRadioButton.Text = "Convert all SyvoFen groupings";
				_groupingsPage_ConvertAllRadioButton.UseVisualStyleBackColor = false;
				_groupingsPage_ConvertAllRadioButton.CheckedChanged += new System.EventHandler(GroupingsPage_ConvertAllRadioButton_CheckedChanged);
				// 
				// _thirdPartyTab_Page3_OBSOLETE
				// 
				_thirdPartyTab_Page3_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page3_OBSOLETE.Name = "_thirdPartyTab_Page3_OBSOLETE";
				_thirdPartyTab_Page3_OBSOLETE.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page3_OBSOLETE.TabIndex = 303;
				_thirdPartyTab_Page3_OBSOLETE.Text = "_ThirdPartyTab_Page3_OBSOLETE";
				// 
				// _thirdPartyTab_Page4_OBSOLETE
				// 
				_thirdPartyTab_Page4_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page4_OBSOLETE.Name = "_thirdPartyTab_Page4_OBSOLETE";
				_thirdPartyTab_Page4_OBSOLETE.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page4_OBSOLETE.TabIndex = 304;
				_thirdPartyTab_Page4_OBSOLETE.Text = "_ThirdPartyTab_Page4_OBSOLETE";
				// 
				// _thirdPartyTab_Page5_OBSOLETE
				// 
				_thirdPartyTab_Page5_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page5_OBSOLETE.Name = "_thirdPartyTab_Page5_OBSOLETE";
				_thirdPartyTab_Page5_OBSOLETE.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page5_OBSOLETE.TabIndex = 305;
				_thirdPartyTab_Page5_OBSOLETE.Text = "_ThirdPartyTab_Page5_OBSOLETE";
				// 
				// _thirdPartyTab_Page6_CsaPage
				// 
				_thirdPartyTab_Page6_CsaPage.Controls.Add(_csaPage_TaxInfoGroupBox);
				_thirdPartyTab_Page6_CsaPage.Controls.Add(_csaPage_ChartOfAccountsGroupBox);
				_thirdPartyTab_Page6_CsaPage.Controls.Add(_csaPage_ClientGroupBox);
				_thirdPartyTab_Page6_CsaPage.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page6_CsaPage.Name = "_thirdPartyTab_Page6_CsaPage";
				_thirdPartyTab_Page6_CsaPage.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page6_CsaPage.TabIndex = 306;
				_thirdPartyTab_Page6_CsaPage.Text = "_ThirdPartyTab_Page6_CsaPage";
				// 
				// _csaPage_TaxInfoGroupBox
				// 
				_csaPage_TaxInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxVendorComboBox);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxYearComboBox);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_ConvertTaxCodeCheckBox);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxEntityComboBox);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxYearLabel);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxVendorLabel);
				_csaPage_TaxInfoGroupBox.Controls.Add(_csaPage_TaxEntityLabel);
				_csaPage_TaxInfoGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_TaxInfoGroupBox.Location = new System.Drawing.Point(8, 284);
				_csaPage_TaxInfoGroupBox.Name = "_csaPage_TaxInfoGroupBox";
				_csaPage_TaxInfoGroupBox.Size = new System.Drawing.Size(602, 129);
				_csaPage_TaxInfoGroupBox.TabIndex = 3400;
				_csaPage_TaxInfoGroupBox.TabStop = false;
				_csaPage_TaxInfoGroupBox.Text = "Tax information  ";
				// 
				// _csaPage_ConvertTaxCodeCheckBox
				// 
				_csaPage_ConvertTaxCodeCheckBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_ConvertTaxCodeCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_ConvertTaxCodeCheckBox.Enabled = false;
				_csaPage_ConvertTaxCodeCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_ConvertTaxCodeCheckBox.Location = new System.Drawing.Point(16, 24);
				_csaPage_ConvertTaxCodeCheckBox.Name = "_csaPage_ConvertTaxCodeCheckBox";
				_csaPage_ConvertTaxCodeCheckBox.Size = new System.Drawing.Size(145, 17);
				_csaPage_ConvertTaxCodeCheckBox.TabIndex = 3401;
				_csaPage_ConvertTaxCodeCheckBox.Text = "Convert tax codes";
				_csaPage_ConvertTaxCodeCheckBox.UseVisualStyleBackColor = false;
				_csaPage_ConvertTaxCodeCheckBox.CheckStateChanged += new System.EventHandler(CsaPage_ConvertTaxCodeCheckBox_CheckStateChanged);
				// 
				// _csaPage_TaxYearLabel
				// 
				_csaPage_TaxYearLabel.AutoSize = true;
				_csaPage_TaxYearLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_TaxYearLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxYearLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_TaxYearLabel.Location = new System.Drawing.Point(16, 100);
				_csaPage_TaxYearLabel.Name = "_csaPage_TaxYearLabel";
				_csaPage_TaxYearLabel.Size = new System.Drawing.Size(51, 13);
				_csaPage_TaxYearLabel.TabIndex = 3405;
				_csaPage_TaxYearLabel.Text = "Tax year:";
				// 
				// _csaPage_TaxVendorLabel
				// 
				_csaPage_TaxVendorLabel.AutoSize = true;
				_csaPage_TaxVendorLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_TaxVendorLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxVendorLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_TaxVendorLabel.Location = new System.Drawing.Point(16, 52);
				_csaPage_TaxVendorLabel.Name = "_csaPage_TaxVendorLabel";
				_csaPage_TaxVendorLabel.Size = new System.Drawing.Size(64, 13);
				_csaPage_TaxVendorLabel.TabIndex = 3406;
				_csaPage_TaxVendorLabel.Text = "Tax vendor:";
				// 
				// _csaPage_TaxEntityLabel
				// 
				_csaPage_TaxEntityLabel.AutoSize = true;
				_csaPage_TaxEntityLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_TaxEntityLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_TaxEntityLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_TaxEntityLabel.Location = new System.Drawing.Point(16, 76);
				_csaPage_TaxEntityLabel.Name = "_csaPage_TaxEntityLabel";
				_csaPage_TaxEntityLabel.Size = new System.Drawing.Size(56, 13);
				_csaPage_TaxEntityLabel.TabIndex = 3407;
				_csaPage_TaxEntityLabel.Text = "Tax entity:";
				// 
				// _csaPage_ChartOfAccountsGroupBox
				// 
				_csaPage_ChartOfAccountsGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_PriorPeriodsNumericUpDown);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_BalanceTypeComboBox);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_AllActivePeriodsClosedCheckBox);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_RoundingPictureBox);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_AppendOverwritePictureBox);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_BalanceTypeLabel);
				_csaPage_ChartOfAccountsGroupBox.Controls.Add(_csaPage_PriorPeriodsLabel);
				_csaPage_ChartOfAccountsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_ChartOfAccountsGroupBox.Location = new System.Drawing.Point(8, 108);
				_csaPage_ChartOfAccountsGroupBox.Name = "_csaPage_ChartOfAccountsGroupBox";
				_csaPage_ChartOfAccountsGroupBox.Size = new System.Drawing.Size(602, 169);
				_csaPage_ChartOfAccountsGroupBox.TabIndex = 3100;
				_csaPage_ChartOfAccountsGroupBox.TabStop = false;
				_csaPage_ChartOfAccountsGroupBox.Text = "Chart of accounts information  ";
				// 
				// _csaPage_PriorPeriodsNumericUpDown
				// 
				_csaPage_PriorPeriodsNumericUpDown.Enabled = false;
				_csaPage_PriorPeriodsNumericUpDown.Location = new System.Drawing.Point(185, 144);
				_csaPage_PriorPeriodsNumericUpDown.Maximum = new decimal(new int[] {36, 0, 0, 0});
				_csaPage_PriorPeriodsNumericUpDown.Name = "_csaPage_PriorPeriodsNumericUpDown";
				_csaPage_PriorPeriodsNumericUpDown.Size = new System.Drawing.Size(41, 20);
				_csaPage_PriorPeriodsNumericUpDown.TabIndex = 3132;
				// 
				// _csaPage_AllActivePeriodsClosedCheckBox
				// 
				_csaPage_AllActivePeriodsClosedCheckBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_AllActivePeriodsClosedCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_AllActivePeriodsClosedCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_AllActivePeriodsClosedCheckBox.Location = new System.Drawing.Point(8, 90);
				_csaPage_AllActivePeriodsClosedCheckBox.Name = "_csaPage_AllActivePeriodsClosedCheckBox";
				_csaPage_AllActivePeriodsClosedCheckBox.Size = new System.Drawing.Size(287, 17);
				_csaPage_AllActivePeriodsClosedCheckBox.TabIndex = 3130;
				_csaPage_AllActivePeriodsClosedCheckBox.Text = "All Active periods in CSA are closed (recommended)";
				_csaPage_AllActivePeriodsClosedCheckBox.UseVisualStyleBackColor = false;
				_csaPage_AllActivePeriodsClosedCheckBox.CheckStateChanged += new System.EventHandler(CsaPage_AllActivePeriodsClosedCheckBox_CheckStateChanged);
				// 
				// _csaPage_RoundingPictureBox
				// 
				_csaPage_RoundingPictureBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_RoundingPictureBox.Controls.Add(_csaPage_RoundingGroupBox);
				_csaPage_RoundingPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_RoundingPictureBox.Location = new System.Drawing.Point(134, 16);
				_csaPage_RoundingPictureBox.Name = "_csaPage_RoundingPictureBox";
				_csaPage_RoundingPictureBox.Size = new System.Drawing.Size(434, 73);
				_csaPage_RoundingPictureBox.TabIndex = 3133;
				_csaPage_RoundingPictureBox.TabStop = false;
				// 
				// _csaPage_RoundingGroupBox
				// 
				_csaPage_RoundingGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_RoundingGroupBox.Controls.Add(_csaPage_RoundByComboBox);
				_csaPage_RoundingGroupBox.Controls.Add(_csaPage_RoundingAccountComboBox);
				_csaPage_RoundingGroupBox.Controls.Add(_csaPage_RoundByLabel);
				_csaPage_RoundingGroupBox.Controls.Add(_csaPage_RoundingAccountLabel);
				_csaPage_RoundingGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_RoundingGroupBox.Location = new System.Drawing.Point(0, 0);
				_csaPage_RoundingGroupBox.Name = "_csaPage_RoundingGroupBox";
				_csaPage_RoundingGroupBox.Size = new System.Drawing.Size(433, 69);
				_csaPage_RoundingGroupBox.TabIndex = 3120;
				_csaPage_RoundingGroupBox.TabStop = false;
				_csaPage_RoundingGroupBox.Text = "Rounding Options:";
				// 
				// _csaPage_RoundByLabel
				// 
				_csaPage_RoundByLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_RoundByLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_RoundByLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_RoundByLabel.Location = new System.Drawing.Point(8, 18);
				_csaPage_RoundByLabel.Name = "_csaPage_RoundByLabel";
				_csaPage_RoundByLabel.Size = new System.Drawing.Size(137, 17);
				_csaPage_RoundByLabel.TabIndex = 3123;
				_csaPage_RoundByLabel.Text = "Round balance to nearest:";
				// 
				// _csaPage_RoundingAccountLabel
				// 
				_csaPage_RoundingAccountLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_RoundingAccountLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_RoundingAccountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_RoundingAccountLabel.Location = new System.Drawing.Point(8, 42);
				_csaPage_RoundingAccountLabel.Name = "_csaPage_RoundingAccountLabel";
				_csaPage_RoundingAccountLabel.Size = new System.Drawing.Size(129, 17);
				_csaPage_RoundingAccountLabel.TabIndex = 3124;
				_csaPage_RoundingAccountLabel.Text = "Rounding account:";
				// 
				// _csaPage_AppendOverwritePictureBox
				// 
				_csaPage_AppendOverwritePictureBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_AppendOverwritePictureBox.Controls.Add(_csaPage_AppendOverwriteGroupBox);
				_csaPage_AppendOverwritePictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_AppendOverwritePictureBox.Location = new System.Drawing.Point(8, 16);
				_csaPage_AppendOverwritePictureBox.Name = "_csaPage_AppendOverwritePictureBox";
				_csaPage_AppendOverwritePictureBox.Size = new System.Drawing.Size(113, 69);
				_csaPage_AppendOverwritePictureBox.TabIndex = 3110;
				_csaPage_AppendOverwritePictureBox.TabStop = false;
				// 
				// _csaPage_AppendOverwriteGroupBox
				// 
				_csaPage_AppendOverwriteGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_AppendOverwriteGroupBox.Controls.Add(_csaPage_AppendRadioButton);
				_csaPage_AppendOverwriteGroupBox.Controls.Add(_csaPage_OverwriteRadioButton);
				_csaPage_AppendOverwriteGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_AppendOverwriteGroupBox.Location = new System.Drawing.Point(0, 0);
				_csaPage_AppendOverwriteGroupBox.Name = "_csaPage_AppendOverwriteGroupBox";
				_csaPage_AppendOverwriteGroupBox.Size = new System.Drawing.Size(113, 69);
				_csaPage_AppendOverwriteGroupBox.TabIndex = 3111;
				_csaPage_AppendOverwriteGroupBox.TabStop = false;
				_csaPage_AppendOverwriteGroupBox.Text = "Account import:";
				// 
				// _csaPage_AppendRadioButton
				// 
				_csaPage_AppendRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_AppendRadioButton.Checked = true;
				_csaPage_AppendRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_AppendRadioButton.Enabled = false;
				_csaPage_AppendRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_AppendRadioButton.Location = new System.Drawing.Point(16, 16);
				_csaPage_AppendRadioButton.Name = "_csaPage_AppendRadioButton";
				_csaPage_AppendRadioButton.Size = new System.Drawing.Size(89, 25);
				_csaPage_AppendRadioButton.TabIndex = 3112;
				_csaPage_AppendRadioButton.TabStop = true;
				_csaPage_AppendRadioButton.Text = "Append";
				_csaPage_AppendRadioButton.UseVisualStyleBackColor = false;
				// 
				// _csaPage_OverwriteRadioButton
				// 
				_csaPage_OverwriteRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_OverwriteRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_OverwriteRadioButton.Enabled = false;
				_csaPage_OverwriteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_OverwriteRadioButton.Location = new System.Drawing.Point(16, 40);
				_csaPage_OverwriteRadioButton.Name = "_csaPage_OverwriteRadioButton";
				_csaPage_OverwriteRadioButton.Size = new System.Drawing.Size(89, 17);
				_csaPage_OverwriteRadioButton.TabIndex = 3113;
				_csaPage_OverwriteRadioButton.Text = "Overwrite";
				_csaPage_OverwriteRadioButton.UseVisualStyleBackColor = false;
				// 
				// _csaPage_BalanceTypeLabel
				// 
				_csaPage_BalanceTypeLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_BalanceTypeLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_BalanceTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_BalanceTypeLabel.Location = new System.Drawing.Point(4, 116);
				_csaPage_BalanceTypeLabel.Name = "_csaPage_BalanceTypeLabel";
				_csaPage_BalanceTypeLabel.Size = new System.Drawing.Size(377, 15);
				_csaPage_BalanceTypeLabel.TabIndex = 3134;
				_csaPage_BalanceTypeLabel.Text = "CSA balance type to import as Engagement current unadjusted balance:";
				// 
				// _csaPage_PriorPeriodsLabel
				// 
				_csaPage_PriorPeriodsLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_PriorPeriodsLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_PriorPeriodsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_PriorPeriodsLabel.Location = new System.Drawing.Point(5, 144);
				_csaPage_PriorPeriodsLabel.Name = "_csaPage_PriorPeriodsLabel";
				_csaPage_PriorPeriodsLabel.Size = new System.Drawing.Size(183, 16);
				_csaPage_PriorPeriodsLabel.TabIndex = 3135;
				_csaPage_PriorPeriodsLabel.Text = "Number of prior periods to import:";
				// 
				// _csaPage_ClientGroupBox
				// 
				_csaPage_ClientGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_ClientGroupBox.Controls.Add(_csaPage_EngagementTrialBalanceComboBox);
				_csaPage_ClientGroupBox.Controls.Add(_csaPage_ClientFilePathTextBox);
				_csaPage_ClientGroupBox.Controls.Add(_csaPage_ClientFileBrowseButton);
				_csaPage_ClientGroupBox.Controls.Add(_csaPage_EngagementTrialBalanceLabel);
				_csaPage_ClientGroupBox.Controls.Add(_csaPage_ClientFilePathLabel);
				_csaPage_ClientGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_ClientGroupBox.Location = new System.Drawing.Point(8, 12);
				_csaPage_ClientGroupBox.Name = "_csaPage_ClientGroupBox";
				_csaPage_ClientGroupBox.Size = new System.Drawing.Size(602, 87);
				_csaPage_ClientGroupBox.TabIndex = 3000;
				_csaPage_ClientGroupBox.TabStop = false;
				_csaPage_ClientGroupBox.Text = "Import file  ";
				// 
				// _csaPage_ClientFilePathTextBox
				// 
				_csaPage_ClientFilePathTextBox.AcceptsReturn = true;
				_csaPage_ClientFilePathTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
				_csaPage_ClientFilePathTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_csaPage_ClientFilePathTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_csaPage_ClientFilePathTextBox.Location = new System.Drawing.Point(179, 48);
				_csaPage_ClientFilePathTextBox.MaxLength = 0;
				_csaPage_ClientFilePathTextBox.Multiline = true;
				_csaPage_ClientFilePathTextBox.Name = "_csaPage_ClientFilePathTextBox";
				_csaPage_ClientFilePathTextBox.ReadOnly = true;
				_csaPage_ClientFilePathTextBox.Size = new System.Drawing.Size(313, 20);
				_csaPage_ClientFilePathTextBox.TabIndex = 3002;
				_csaPage_ClientFilePathTextBox.TabStop = false;
				// 
				// _csaPage_EngagementTrialBalanceLabel
				// 
				_csaPage_EngagementTrialBalanceLabel.AutoSize = true;
				_csaPage_EngagementTrialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_EngagementTrialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_EngagementTrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_EngagementTrialBalanceLabel.Location = new System.Drawing.Point(14, 28);
				_csaPage_EngagementTrialBalanceLabel.Name = "_csaPage_EngagementTrialBalanceLabel";
				_csaPage_EngagementTrialBalanceLabel.Size = new System.Drawing.Size(130, 13);
				_csaPage_EngagementTrialBalanceLabel.TabIndex = 3003;
				_csaPage_EngagementTrialBalanceLabel.Text = "Engagement trial balance:";
				// 
				// _csaPage_ClientFilePathLabel
				// 
				_csaPage_ClientFilePathLabel.BackColor = System.Drawing.SystemColors.Control;
				_csaPage_ClientFilePathLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_csaPage_ClientFilePathLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_csaPage_ClientFilePathLabel.Location = new System.Drawing.Point(14, 52);
				_csaPage_ClientFilePathLabel.Name = "_csaPage_ClientFilePathLabel";
				_csaPage_ClientFilePathLabel.Size = new System.Drawing.Size(162, 17);
				_csaPage_ClientFilePathLabel.TabIndex = 3004;
				_csaPage_ClientFilePathLabel.Text = "CSA client file (*.wsw or *.wsz):";
				// 
				// _thirdPartyTab_Page7_OBSOLETE
				// 
				_thirdPartyTab_Page7_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_thirdPartyTab_Page7_OBSOLETE.Name = "_thirdPartyTab_Page7_OBSOLETE";
				_thirdPartyTab_Page7_OBSOLETE.Size = new System.Drawing.Size(624, 427);
				_thirdPartyTab_Page7_OBSOLETE.TabIndex = 307;
				_thirdPartyTab_Page7_OBSOLETE.Text = "_thirdPartyTab_Page7_OBSOLETE";
				// 
				// _galdalinTbTabControl
				// 
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page0_Empty);
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page1_GaldalinTbPage);
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page2_OBSOLETE);
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page3_OBSOLETE);
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page4_OBSOLETE);
				_galdalinTbTabControl.Controls.Add(_galdalinTbTab_Page5_Summary);
				_galdalinTbTabControl.ItemSize = new System.Drawing.Size(58, 18);
				_galdalinTbTabControl.Location = new System.Drawing.Point(0, -21);
				_galdalinTbTabControl.Multiline = true;
				_galdalinTbTabControl.Name = "_galdalinTbTabControl";
				_galdalinTbTabControl.SelectedIndex = 0;
				_galdalinTbTabControl.Size = new System.Drawing.Size(597, 453);
				_galdalinTbTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
				_galdalinTbTabControl.TabIndex = 200;
				_galdalinTbTabControl.TabStop = false;
				// 
				// _galdalinTbTab_Page0_Empty
				// 
				_galdalinTbTab_Page0_Empty.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page0_Empty.Name = "_galdalinTbTab_Page0_Empty";
				_galdalinTbTab_Page0_Empty.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page0_Empty.TabIndex = 200;
				_galdalinTbTab_Page0_Empty.Text = "_galdalinTbTab_Page0_Empty";
				// 
				// _galdalinTbTab_Page1_GaldalinTbPage
				// 
				_galdalinTbTab_Page1_GaldalinTbPage.Controls.Add(tableLayoutPanelTaxCOA);
				_galdalinTbTab_Page1_GaldalinTbPage.Controls.Add(_galdalinTbPage_ClientInfoGroupBox);
				_galdalinTbTab_Page1_GaldalinTbPage.Controls.Add(_galdalinTbPage_CurrentPeriodInfoGroupBox);
				_galdalinTbTab_Page1_GaldalinTbPage.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page1_GaldalinTbPage.Name = "_galdalinTbTab_Page1_GaldalinTbPage";
				_galdalinTbTab_Page1_GaldalinTbPage.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page1_GaldalinTbPage.TabIndex = 201;
				_galdalinTbTab_Page1_GaldalinTbPage.Text = "_galdalinTbTab_Page1_GaldalinTbPage";
				// 
				// _galdalinTbPage_ClientInfoGroupBox
				// 
				_galdalinTbPage_ClientInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_ClientInfoGroupBox.Controls.Add(_galdalinTbPage_ClientFileBrowseButton);
				_galdalinTbPage_ClientInfoGroupBox.Controls.Add(_galdalinTbPage_ClientFileNameTextBox);
				_galdalinTbPage_ClientInfoGroupBox.Controls.Add(_galdalinTbPage_EngagementTrialBalanceComboBox);
				_galdalinTbPage_ClientInfoGroupBox.Controls.Add(_galdalinTbPage_EngagementTrialBalanceLabel);
				_galdalinTbPage_ClientInfoGroupBox.Controls.Add(_galdalinTbPage_SelectExportFileLabel);
				_galdalinTbPage_ClientInfoGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_ClientInfoGroupBox.Location = new System.Drawing.Point(16, 12);
				_galdalinTbPage_ClientInfoGroupBox.Name = "_galdalinTbPage_ClientInfoGroupBox";
				_galdalinTbPage_ClientInfoGroupBox.Size = new System.Drawing.Size(561, 104);
				_galdalinTbPage_ClientInfoGroupBox.TabIndex = 6000;
				_galdalinTbPage_ClientInfoGroupBox.TabStop = false;
				_galdalinTbPage_ClientInfoGroupBox.Text = "Import file";
				// 
				// _galdalinTbPage_ClientFileNameTextBox
				// 
				_galdalinTbPage_ClientFileNameTextBox.AcceptsReturn = true;
				_galdalinTbPage_ClientFileNameTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
				_galdalinTbPage_ClientFileNameTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_galdalinTbPage_ClientFileNameTextBox.Enabled = false;
				_galdalinTbPage_ClientFileNameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_galdalinTbPage_ClientFileNameTextBox.Location = new System.Drawing.Point(281, 48);
				_galdalinTbPage_ClientFileNameTextBox.MaxLength = 0;
				_galdalinTbPage_ClientFileNameTextBox.Multiline = true;
				_galdalinTbPage_ClientFileNameTextBox.Name = "_galdalinTbPage_ClientFileNameTextBox";
				_galdalinTbPage_ClientFileNameTextBox.ReadOnly = true;
				_galdalinTbPage_ClientFileNameTextBox.Size = new System.Drawing.Size(185, 20);
				_galdalinTbPage_ClientFileNameTextBox.TabIndex = 6003;
				_galdalinTbPage_ClientFileNameTextBox.TabStop = false;
				// 
				// _galdalinTbPage_EngagementTrialBalanceLabel
				// 
				_galdalinTbPage_EngagementTrialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_EngagementTrialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_EngagementTrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_EngagementTrialBalanceLabel.Location = new System.Drawing.Point(18, 21);
				_galdalinTbPage_EngagementTrialBalanceLabel.Name = "_galdalinTbPage_EngagementTrialBalanceLabel";
				_galdalinTbPage_EngagementTrialBalanceLabel.Size = new System.Drawing.Size(254, 16);
				_galdalinTbPage_EngagementTrialBalanceLabel.TabIndex = 6004;
				_galdalinTbPage_EngagementTrialBalanceLabel.Text = "Select Trial Balance:";
				// 
				// _galdalinTbPage_SelectExportFileLabel
				// 
				_galdalinTbPage_SelectExportFileLabel.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_SelectExportFileLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_SelectExportFileLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_SelectExportFileLabel.Location = new System.Drawing.Point(18, 52);
				_galdalinTbPage_SelectExportFileLabel.Name = "_galdalinTbPage_SelectExportFileLabel";
				_galdalinTbPage_SelectExportFileLabel.Size = new System.Drawing.Size(272, 17);
				_galdalinTbPage_SelectExportFileLabel.TabIndex = 6005;
				_galdalinTbPage_SelectExportFileLabel.Text = "Select SyvaLor fx Trial Balance export file (*.xml):";
				// 
				// _galdalinTbPage_CurrentPeriodInfoGroupBox
				// 
				_galdalinTbPage_CurrentPeriodInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Controls.Add(_galdalinTbPage_CurrentPeriodComboBox);
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Controls.Add(_galdalinTbPage_CurrentPeriodLabel);
				_galdalinTbPage_CurrentPeriodInfoGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Location = new System.Drawing.Point(16, 122);
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Name = "_galdalinTbPage_CurrentPeriodInfoGroupBox";
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Size = new System.Drawing.Size(561, 65);
				_galdalinTbPage_CurrentPeriodInfoGroupBox.TabIndex = 6100;
				_galdalinTbPage_CurrentPeriodInfoGroupBox.TabStop = false;
				_galdalinTbPage_CurrentPeriodInfoGroupBox.Text = "Current period information";
				// 
				// _galdalinTbPage_CurrentPeriodLabel
				// 
				_galdalinTbPage_CurrentPeriodLabel.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbPage_CurrentPeriodLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbPage_CurrentPeriodLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbPage_CurrentPeriodLabel.Location = new System.Drawing.Point(14, 30);
				_galdalinTbPage_CurrentPeriodLabel.Name = "_galdalinTbPage_CurrentPeriodLabel";
				_galdalinTbPage_CurrentPeriodLabel.Size = new System.Drawing.Size(114, 15);
				_galdalinTbPage_CurrentPeriodLabel.TabIndex = 6102;
				_galdalinTbPage_CurrentPeriodLabel.Text = "Select current period:";
				// 
				// _galdalinTbTab_Page2_OBSOLETE
				// 
				_galdalinTbTab_Page2_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page2_OBSOLETE.Name = "_galdalinTbTab_Page2_OBSOLETE";
				_galdalinTbTab_Page2_OBSOLETE.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page2_OBSOLETE.TabIndex = 202;
				_galdalinTbTab_Page2_OBSOLETE.Text = "_galdalinTbTab_Page2_OBSOLETE";
				// 
				// _galdalinTbTab_Page3_OBSOLETE
				// 
				_galdalinTbTab_Page3_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page3_OBSOLETE.Name = "_galdalinTbTab_Page3_OBSOLETE";
				_galdalinTbTab_Page3_OBSOLETE.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page3_OBSOLETE.TabIndex = 203;
				_galdalinTbTab_Page3_OBSOLETE.Text = "_galdalinTbTab_Page3_OBSOLETE";
				// 
				// _galdalinTbTab_Page4_OBSOLETE
				// 
				_galdalinTbTab_Page4_OBSOLETE.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page4_OBSOLETE.Name = "_galdalinTbTab_Page4_OBSOLETE";
				_galdalinTbTab_Page4_OBSOLETE.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page4_OBSOLETE.TabIndex = 204;
				_galdalinTbTab_Page4_OBSOLETE.Text = "_galdalinTbTab_Page4_OBSOLETE";
				// 
				// _galdalinTbTab_Page5_Summary
				// 
				_galdalinTbTab_Page5_Summary.Controls.Add(_galdalinTbSummaryPage_PageGroupBox);
				_galdalinTbTab_Page5_Summary.Location = new System.Drawing.Point(4, 22);
				_galdalinTbTab_Page5_Summary.Name = "_galdalinTbTab_Page5_Summary";
				_galdalinTbTab_Page5_Summary.Size = new System.Drawing.Size(589, 427);
				_galdalinTbTab_Page5_Summary.TabIndex = 205;
				_galdalinTbTab_Page5_Summary.Text = "_galdalinTbTab_Page5_Summary";
				// 
				// _galdalinTbSummaryPage_PageGroupBox
				// 
				_galdalinTbSummaryPage_PageGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbSummaryPage_PageGroupBox.Controls.Add(_galdalinTbSummaryPage_SummaryGroupBox);
				_galdalinTbSummaryPage_PageGroupBox.Controls.Add(_galdalinTbSummaryPage_WizardGraphicPictureBox);
				_galdalinTbSummaryPage_PageGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbSummaryPage_PageGroupBox.Location = new System.Drawing.Point(16, 12);
				_galdalinTbSummaryPage_PageGroupBox.Name = "_galdalinTbSummaryPage_PageGroupBox";
				_galdalinTbSummaryPage_PageGroupBox.Size = new System.Drawing.Size(553, 385);
				_galdalinTbSummaryPage_PageGroupBox.TabIndex = 0;
				_galdalinTbSummaryPage_PageGroupBox.TabStop = false;
				_galdalinTbSummaryPage_PageGroupBox.Text = "Summary";
				// 
				// _galdalinTbSummaryPage_SummaryGroupBox
				// 
				_galdalinTbSummaryPage_SummaryGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_galdalinTbSummaryPage_SummaryGroupBox.Controls.Add(_galdalinTbSummaryPage_SummaryTextBox);
				_galdalinTbSummaryPage_SummaryGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_galdalinTbSummaryPage_SummaryGroupBox.Location = new System.Drawing.Point(176, 32);
				_galdalinTbSummaryPage_SummaryGroupBox.Name = "_galdalinTbSummaryPage_SummaryGroupBox";
				_galdalinTbSummaryPage_SummaryGroupBox.Size = new System.Drawing.Size(345, 268);
				_galdalinTbSummaryPage_SummaryGroupBox.TabIndex = 0;
				_galdalinTbSummaryPage_SummaryGroupBox.TabStop = false;
				// 
				// _galdalinTbSummaryPage_SummaryTextBox
				// 
				_galdalinTbSummaryPage_SummaryTextBox.AcceptsReturn = true;
				_galdalinTbSummaryPage_SummaryTextBox.BackColor = System.Drawing.SystemColors.Menu;
				_galdalinTbSummaryPage_SummaryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
				_galdalinTbSummaryPage_SummaryTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_galdalinTbSummaryPage_SummaryTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_galdalinTbSummaryPage_SummaryTextBox.Location = new System.Drawing.Point(9, 16);
				_galdalinTbSummaryPage_SummaryTextBox.MaxLength = 0;
				_galdalinTbSummaryPage_SummaryTextBox.Multiline = true;
				_galdalinTbSummaryPage_SummaryTextBox.Name = "_galdalinTbSummaryPage_SummaryTextBox";
				_galdalinTbSummaryPage_SummaryTextBox.ReadOnly = true;
				_galdalinTbSummaryPage_SummaryTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				_galdalinTbSummaryPage_SummaryTextBox.Size = new System.Drawing.Size(329, 244);
				_galdalinTbSummaryPage_SummaryTextBox.TabIndex = 0;
				_galdalinTbSummaryPage_SummaryTextBox.TabStop = false;
				// 
				// _galdalinTbSummaryPage_WizardGraphicPictureBox
				// 
				_galdalinTbSummaryPage_WizardGraphicPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				_galdalinTbSummaryPage_WizardGraphicPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_galdalinTbSummaryPage_WizardGraphicPictureBox.Location = new System.Drawing.Point(16, 39);
				_galdalinTbSummaryPage_WizardGraphicPictureBox.Name = "_galdalinTbSummaryPage_WizardGraphicPictureBox";
				_galdalinTbSummaryPage_WizardGraphicPictureBox.Size = new System.Drawing.Size(130, 260);
				_galdalinTbSummaryPage_WizardGraphicPictureBox.TabIndex = 1;
				_galdalinTbSummaryPage_WizardGraphicPictureBox.TabStop = false;
				// 
				// _mainTabControl
				// 
				_mainTabControl.Controls.Add(_mainTab_Page0_ImportSourcePage);
				_mainTabControl.Controls.Add(_mainTab_Page1_TextFilePage);
				_mainTabControl.Controls.Add(_mainTab_Page2_ObsoletePage);
				_mainTabControl.Controls.Add(_mainTab_Page3_ObsoletePage);
				_mainTabControl.Controls.Add(_mainTab_Page4_AccountsPage);
				_mainTabControl.Controls.Add(_mainTab_Page5_SummaryPage);
				_mainTabControl.ItemSize = new System.Drawing.Size(58, 18);
				_mainTabControl.Location = new System.Drawing.Point(0, -21);
				_mainTabControl.Multiline = true;
				_mainTabControl.Name = "_mainTabControl";
				_mainTabControl.SelectedIndex = 0;
				_mainTabControl.Size = new System.Drawing.Size(640, 453);
				_mainTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
				_mainTabControl.TabIndex = 100;
				_mainTabControl.TabStop = false;
				// 
				// _mainTab_Page0_ImportSourcePage
				// 
				_mainTab_Page0_ImportSourcePage.Controls.Add(_importSourcePage_PageGroupBox);
				_mainTab_Page0_ImportSourcePage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page0_ImportSourcePage.Name = "_mainTab_Page0_ImportSourcePage";
				_mainTab_Page0_ImportSourcePage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page0_ImportSourcePage.TabIndex = 100;
				_mainTab_Page0_ImportSourcePage.Text = "_mainTab_Page0_ImportSourcePage";
				// 
				// _importSourcePage_PageGroupBox
				// 
				_importSourcePage_PageGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_PageGroupBox.Controls.Add(_importSourcePage_PictureBox);
				_importSourcePage_PageGroupBox.Controls.Add(_importSourcePage_WizardGraphicPictureBox);
				_importSourcePage_PageGroupBox.Controls.Add(_importSourcePage_PasteFromExcelNoteLabel);
				_importSourcePage_PageGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_PageGroupBox.Location = new System.Drawing.Point(8, 12);
				_importSourcePage_PageGroupBox.Name = "_importSourcePage_PageGroupBox";
				_importSourcePage_PageGroupBox.Size = new System.Drawing.Size(561, 401);
				_importSourcePage_PageGroupBox.TabIndex = 110;
				_importSourcePage_PageGroupBox.TabStop = false;
				_importSourcePage_PageGroupBox.Text = "Import source   ";
				// 
				// _importSourcePage_PictureBox
				// 
				_importSourcePage_PictureBox.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_PictureBox.Controls.Add(_importSourcePage_ImportSourceGroupBox);
				_importSourcePage_PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_PictureBox.Location = new System.Drawing.Point(152, 16);
				_importSourcePage_PictureBox.Name = "_importSourcePage_PictureBox";
				_importSourcePage_PictureBox.Size = new System.Drawing.Size(377, 297);
				_importSourcePage_PictureBox.TabIndex = 193;
				_importSourcePage_PictureBox.TabStop = false;
				// 
				// _importSourcePage_ImportSourceGroupBox
				// 
				_importSourcePage_ImportSourceGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_ImportSourceGroupBox.Controls.Add(_importSourcePage_GaldalinTbRadioButton);
				_importSourcePage_ImportSourceGroupBox.Controls.Add(_importSourcePage_CsaRadioButton);
				_importSourcePage_ImportSourceGroupBox.Controls.Add(_importSourcePage_SyvofenRadioButton);
				_importSourcePage_ImportSourceGroupBox.Controls.Add(_importSourcePage_TextFileRadioButton);
				_importSourcePage_ImportSourceGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_ImportSourceGroupBox.Location = new System.Drawing.Point(8, 16);
				_importSourcePage_ImportSourceGroupBox.Name = "_importSourcePage_ImportSourceGroupBox";
				_importSourcePage_ImportSourceGroupBox.Size = new System.Drawing.Size(361, 265);
				_importSourcePage_ImportSourceGroupBox.TabIndex = 5000;
				_importSourcePage_ImportSourceGroupBox.TabStop = false;
				_importSourcePage_ImportSourceGroupBox.Text = "Select source of import   ";
				// 
				// _importSourcePage_GaldalinTbRadioButton
				// 
				_importSourcePage_GaldalinTbRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_GaldalinTbRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_GaldalinTbRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_GaldalinTbRadioButton.Location = new System.Drawing.Point(24, 18);
				_importSourcePage_GaldalinTbRadioButton.Name = "_importSourcePage_GaldalinTbRadioButton";
				_importSourcePage_GaldalinTbRadioButton.Size = new System.Drawing.Size(285, 25);
				_importSourcePage_GaldalinTbRadioButton.TabIndex = 5001;
				_importSourcePage_GaldalinTbRadioButton.TabStop = true;
				_importSourcePage_GaldalinTbRadioButton.Text = "SyvaLor fx Trial Balance";
				_importSourcePage_GaldalinTbRadioButton.UseVisualStyleBackColor = false;
				// 
				// _importSourcePage_CsaRadioButton
				// 
				_importSourcePage_CsaRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_CsaRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_CsaRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_CsaRadioButton.Location = new System.Drawing.Point(24, 45);
				_importSourcePage_CsaRadioButton.Name = "_importSourcePage_CsaRadioButton";
				_importSourcePage_CsaRadioButton.Size = new System.Drawing.Size(257, 25);
				_importSourcePage_CsaRadioButton.TabIndex = 5002;
				_importSourcePage_CsaRadioButton.TabStop = true;
				_importSourcePage_CsaRadioButton.Text = "Creative Solutions Accounting (CSA)";
				_importSourcePage_CsaRadioButton.UseVisualStyleBackColor = false;
				// 
				// _importSourcePage_SyvofenRadioButton
				// 
				_importSourcePage_SyvofenRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_SyvofenRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_SyvofenRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_SyvofenRadioButton.Location = new System.Drawing.Point(24, 72);
				_importSourcePage_SyvofenRadioButton.Name = "_importSourcePage_SyvofenRadioButton";
				_importSourcePage_SyvofenRadioButton.Size = new System.Drawing.Size(257, 25);
				_importSourcePage_SyvofenRadioButton.TabIndex = 5003;
				_importSourcePage_SyvofenRadioButton.TabStop = true;
				_importSourcePage_SyvofenRadioButton.Text = "SyvoFen Working Papers 2005 or higher";
				_importSourcePage_SyvofenRadioButton.UseVisualStyleBackColor = false;
				// 
				// _importSourcePage_TextFileRadioButton
				// 
				_importSourcePage_TextFileRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_TextFileRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_TextFileRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_TextFileRadioButton.Location = new System.Drawing.Point(24, 99);
				_importSourcePage_TextFileRadioButton.Name = "_importSourcePage_TextFileRadioButton";
				_importSourcePage_TextFileRadioButton.Size = new System.Drawing.Size(257, 25);
				_importSourcePage_TextFileRadioButton.TabIndex = 5004;
				_importSourcePage_TextFileRadioButton.TabStop = true;
				_importSourcePage_TextFileRadioButton.Text = "ASCII text file";
				_importSourcePage_TextFileRadioButton.UseVisualStyleBackColor = false;
				// 
				// _importSourcePage_WizardGraphicPictureBox
				// 
				_importSourcePage_WizardGraphicPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				_importSourcePage_WizardGraphicPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_WizardGraphicPictureBox.Location = new System.Drawing.Point(15, 35);
				_importSourcePage_WizardGraphicPictureBox.Name = "_importSourcePage_WizardGraphicPictureBox";
				_importSourcePage_WizardGraphicPictureBox.Size = new System.Drawing.Size(131, 260);
				_importSourcePage_WizardGraphicPictureBox.TabIndex = 194;
				_importSourcePage_WizardGraphicPictureBox.TabStop = false;
				// 
				// _importSourcePage_PasteFromExcelNoteLabel
				// 
				_importSourcePage_PasteFromExcelNoteLabel.BackColor = System.Drawing.SystemColors.Control;
				_importSourcePage_PasteFromExcelNoteLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_importSourcePage_PasteFromExcelNoteLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_importSourcePage_PasteFromExcelNoteLabel.Location = new System.Drawing.Point(160, 320);
				_importSourcePage_PasteFromExcelNoteLabel.Name = "_importSourcePage_PasteFromExcelNoteLabel";
				_importSourcePage_PasteFromExcelNoteLabel.Size = new System.Drawing.Size(369, 57);
				_importSourcePage_PasteFromExcelNoteLabel.TabIndex = 195;
				// 
				// _mainTab_Page1_TextFilePage
				// 
				_mainTab_Page1_TextFilePage.Controls.Add(_textFilePage_PageGroupBox);
				_mainTab_Page1_TextFilePage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page1_TextFilePage.Name = "_mainTab_Page1_TextFilePage";
				_mainTab_Page1_TextFilePage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page1_TextFilePage.TabIndex = 101;
				_mainTab_Page1_TextFilePage.Text = "_mainTab_Page1_TextFilePage";
				// 
				// _textFilePage_PageGroupBox
				// 
				_textFilePage_PageGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_PriorPeriodsNumericUpDown);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_ClientFileBrowseButton);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_ClientFilePathTextBox);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_EngagementTrialBalanceComboBox);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_EngagementTrialBalanceLabel);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_SelectFileLabel);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_NoColumnHeadingsNoteLabel);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_PriorPeriodsLabel);
				_textFilePage_PageGroupBox.Controls.Add(_textFilePage_DelimiterGroupBox);
				_textFilePage_PageGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_PageGroupBox.Location = new System.Drawing.Point(16, 12);
				_textFilePage_PageGroupBox.Name = "_textFilePage_PageGroupBox";
				_textFilePage_PageGroupBox.Size = new System.Drawing.Size(561, 401);
				_textFilePage_PageGroupBox.TabIndex = 0;
				_textFilePage_PageGroupBox.TabStop = false;
				_textFilePage_PageGroupBox.Text = "Import file";
				// 
				// _textFilePage_PriorPeriodsNumericUpDown
				// 
				_textFilePage_PriorPeriodsNumericUpDown.Enabled = false;
				_textFilePage_PriorPeriodsNumericUpDown.Location = new System.Drawing.Point(136, 368);
				_textFilePage_PriorPeriodsNumericUpDown.Maximum = new decimal(new int[] {36, 0, 0, 0});
				_textFilePage_PriorPeriodsNumericUpDown.Name = "_textFilePage_PriorPeriodsNumericUpDown";
				_textFilePage_PriorPeriodsNumericUpDown.Size = new System.Drawing.Size(41, 20);
				_textFilePage_PriorPeriodsNumericUpDown.TabIndex = 7300;
				_textFilePage_PriorPeriodsNumericUpDown.ValueChanged += new System.EventHandler(TextFilePage_PriorPeriodsNumericUpDown_ValueChanged);
				// 
				// _textFilePage_ClientFilePathTextBox
				// 
				_textFilePage_ClientFilePathTextBox.AcceptsReturn = true;
				_textFilePage_ClientFilePathTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
				_textFilePage_ClientFilePathTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_textFilePage_ClientFilePathTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_textFilePage_ClientFilePathTextBox.Location = new System.Drawing.Point(280, 48);
				_textFilePage_ClientFilePathTextBox.MaxLength = 0;
				_textFilePage_ClientFilePathTextBox.Multiline = true;
				_textFilePage_ClientFilePathTextBox.Name = "_textFilePage_ClientFilePathTextBox";
				_textFilePage_ClientFilePathTextBox.ReadOnly = true;
				_textFilePage_ClientFilePathTextBox.Size = new System.Drawing.Size(185, 20);
				_textFilePage_ClientFilePathTextBox.TabIndex = 7301;
				_textFilePage_ClientFilePathTextBox.TabStop = false;
				_textFilePage_ClientFilePathTextBox.WordWrap = false;
				_textFilePage_ClientFilePathTextBox.TextChanged += new System.EventHandler(TextFilePage_ClientFilePathTextBox_TextChanged);
				// 
				// _textFilePage_EngagementTrialBalanceLabel
				// 
				_textFilePage_EngagementTrialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_EngagementTrialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_EngagementTrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_EngagementTrialBalanceLabel.Location = new System.Drawing.Point(18, 21);
				_textFilePage_EngagementTrialBalanceLabel.Name = "_textFilePage_EngagementTrialBalanceLabel";
				_textFilePage_EngagementTrialBalanceLabel.Size = new System.Drawing.Size(185, 16);
				_textFilePage_EngagementTrialBalanceLabel.TabIndex = 7302;
				_textFilePage_EngagementTrialBalanceLabel.Text = "Select Trial Balance";
				// 
				// _textFilePage_SelectFileLabel
				// 
				_textFilePage_SelectFileLabel.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_SelectFileLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_SelectFileLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_SelectFileLabel.Location = new System.Drawing.Point(18, 52);
				_textFilePage_SelectFileLabel.Name = "_textFilePage_SelectFileLabel";
				_textFilePage_SelectFileLabel.Size = new System.Drawing.Size(249, 33);
				_textFilePage_SelectFileLabel.TabIndex = 7303;
				_textFilePage_SelectFileLabel.Text = "Select ASCII Text file (*.txt):";
				// 
				// _textFilePage_NoColumnHeadingsNoteLabel
				// 
				_textFilePage_NoColumnHeadingsNoteLabel.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_NoColumnHeadingsNoteLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_NoColumnHeadingsNoteLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_NoColumnHeadingsNoteLabel.Location = new System.Drawing.Point(112, 216);
				_textFilePage_NoColumnHeadingsNoteLabel.Name = "_textFilePage_NoColumnHeadingsNoteLabel";
				_textFilePage_NoColumnHeadingsNoteLabel.Size = new System.Drawing.Size(401, 25);
				_textFilePage_NoColumnHeadingsNoteLabel.TabIndex = 7304;
				_textFilePage_NoColumnHeadingsNoteLabel.Text = "Please note that the file you selected should not have any column headings.";
				// 
				// _textFilePage_PriorPeriodsLabel
				// 
				_textFilePage_PriorPeriodsLabel.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_PriorPeriodsLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_PriorPeriodsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_PriorPeriodsLabel.Location = new System.Drawing.Point(16, 372);
				_textFilePage_PriorPeriodsLabel.Name = "_textFilePage_PriorPeriodsLabel";
				_textFilePage_PriorPeriodsLabel.Size = new System.Drawing.Size(129, 17);
				_textFilePage_PriorPeriodsLabel.TabIndex = 7305;
				_textFilePage_PriorPeriodsLabel.Text = "Number of prior periods";
				// 
				// _textFilePage_DelimiterGroupBox
				// 
				_textFilePage_DelimiterGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_DelimiterGroupBox.Controls.Add(_textFilePage_TabDelimitedRadioButton);
				_textFilePage_DelimiterGroupBox.Controls.Add(_textFilePage_CommaDelimitedRadioButton);
				_textFilePage_DelimiterGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				_textFilePage_DelimiterGroupBox.Location = new System.Drawing.Point(0, 0);
				_textFilePage_DelimiterGroupBox.Name = "_textFilePage_DelimiterGroupBox";
				_textFilePage_DelimiterGroupBox.Size = new System.Drawing.Size(561, 401);
				_textFilePage_DelimiterGroupBox.TabIndex = 7200;
				_textFilePage_DelimiterGroupBox.TabStop = false;
				_textFilePage_DelimiterGroupBox.Text = "Import file";
				// 
				// _textFilePage_TabDelimitedRadioButton
				// 
				_textFilePage_TabDelimitedRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_TabDelimitedRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_TabDelimitedRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_TabDelimitedRadioButton.Location = new System.Drawing.Point(32, 120);
				_textFilePage_TabDelimitedRadioButton.Name = "_textFilePage_TabDelimitedRadioButton";
				_textFilePage_TabDelimitedRadioButton.Size = new System.Drawing.Size(129, 25);
				_textFilePage_TabDelimitedRadioButton.TabIndex = 7202;
				_textFilePage_TabDelimitedRadioButton.TabStop = true;
				_textFilePage_TabDelimitedRadioButton.Text = "Tab delimited";
				_textFilePage_TabDelimitedRadioButton.UseVisualStyleBackColor = false;
				// 
				// _textFilePage_CommaDelimitedRadioButton
				// 
				_textFilePage_CommaDelimitedRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_textFilePage_CommaDelimitedRadioButton.Checked = true;
				_textFilePage_CommaDelimitedRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_textFilePage_CommaDelimitedRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_textFilePage_CommaDelimitedRadioButton.Location = new System.Drawing.Point(32, 88);
				_textFilePage_CommaDelimitedRadioButton.Name = "_textFilePage_CommaDelimitedRadioButton";
				_textFilePage_CommaDelimitedRadioButton.Size = new System.Drawing.Size(177, 33);
				_textFilePage_CommaDelimitedRadioButton.TabIndex = 7201;
				_textFilePage_CommaDelimitedRadioButton.TabStop = true;
				_textFilePage_CommaDelimitedRadioButton.Text = "Comma delimited";
				_textFilePage_CommaDelimitedRadioButton.UseVisualStyleBackColor = false;
				// 
				// _mainTab_Page2_ObsoletePage
				// 
				_mainTab_Page2_ObsoletePage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page2_ObsoletePage.Name = "_mainTab_Page2_ObsoletePage";
				_mainTab_Page2_ObsoletePage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page2_ObsoletePage.TabIndex = 102;
				_mainTab_Page2_ObsoletePage.Visible = false;
				// 
				// _mainTab_Page3_ObsoletePage
				// 
				_mainTab_Page3_ObsoletePage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page3_ObsoletePage.Name = "_mainTab_Page3_ObsoletePage";
				_mainTab_Page3_ObsoletePage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page3_ObsoletePage.TabIndex = 103;
				_mainTab_Page3_ObsoletePage.Visible = false;
				// 
				// _mainTab_Page4_AccountsPage
				// 
				_mainTab_Page4_AccountsPage.Controls.Add(_accountsPage_PageGroupBox);
				_mainTab_Page4_AccountsPage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page4_AccountsPage.Name = "_mainTab_Page4_AccountsPage";
				_mainTab_Page4_AccountsPage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page4_AccountsPage.TabIndex = 104;
				_mainTab_Page4_AccountsPage.Text = "_mainTab_Page4_AccountsPage";
				// 
				// _accountsPage_PageGroupBox
				// 
				_accountsPage_PageGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_AccountsGrid);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_RoundingGroupBox);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_DiagnosticsGroupBox);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_AppendOverwriteGroupBox);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_EngagementTrialBalanceComboBox);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_ChartOfAccountsLabel);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_FundMaskLabel);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_SelectEngagementTrialBalanceLabel);
				_accountsPage_PageGroupBox.Controls.Add(_accountsPage_EmptyListView);
				_accountsPage_PageGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_PageGroupBox.Location = new System.Drawing.Point(16, 12);
				_accountsPage_PageGroupBox.Name = "_accountsPage_PageGroupBox";
				_accountsPage_PageGroupBox.Size = new System.Drawing.Size(561, 401);
				_accountsPage_PageGroupBox.TabIndex = 0;
				_accountsPage_PageGroupBox.TabStop = false;
				_accountsPage_PageGroupBox.Text = "Chart of accounts";
				// 
				// _accountsPage_AccountsGrid
				// 
				_accountsPage_AccountsGrid.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
				_accountsPage_AccountsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
				_accountsPage_AccountsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
				_accountsPage_AccountsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
				_accountsPage_AccountsGrid.Location = new System.Drawing.Point(16, 70);
				_accountsPage_AccountsGrid.Name = "_accountsPage_AccountsGrid";
				_accountsPage_AccountsGrid.Size = new System.Drawing.Size(580, 250);
				_accountsPage_AccountsGrid.TabIndex = 1100;
				_accountsPage_AccountsGrid.TabStop = false;
				_accountsPage_AccountsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(AccountsPage_AccountsGrid_InitializeLayout);
				_accountsPage_AccountsGrid.AfterExitEditMode += new System.EventHandler(AccountsPage_AccountsGrid_AfterExitEditMode);
				_accountsPage_AccountsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(AccountsPage_AccountsGrid_BeforeRowsDeleted);
				_accountsPage_AccountsGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(AccountsPage_AccountsGrid_ClickCell);
				_accountsPage_AccountsGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(AccountsPage_AccountsGrid_DoubleClickCell);
				_accountsPage_AccountsGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(AccountsPage_AccountsGrid_AfterColPosChanged);
				_accountsPage_AccountsGrid.Click += new System.EventHandler(AccountsPage_AccountsGrid_Click);
				_accountsPage_AccountsGrid.Enter += new System.EventHandler(AccountsPage_AccountsGrid_Enter);
				_accountsPage_AccountsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(AccountsPage_AccountsGrid_KeyDown);
				_accountsPage_AccountsGrid.LostFocus += new System.EventHandler(AccountsPage_AccountsGrid_LostFocus);
				_accountsPage_AccountsGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(AccountsPage_AccountsGrid_MouseUp);
				// 
				// _accountsPage_RoundingGroupBox
				// 
				_accountsPage_RoundingGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_RoundingGroupBox.Controls.Add(_accountsPage_RoundingAccountComboBox);
				_accountsPage_RoundingGroupBox.Controls.Add(_accountsPage_RoundByComboBox);
				_accountsPage_RoundingGroupBox.Controls.Add(_accountsPage_RoundingLabel);
				_accountsPage_RoundingGroupBox.Controls.Add(_accountsPage_RoundByLabel);
				_accountsPage_RoundingGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_RoundingGroupBox.Location = new System.Drawing.Point(288, 320);
				_accountsPage_RoundingGroupBox.Name = "_accountsPage_RoundingGroupBox";
				_accountsPage_RoundingGroupBox.Size = new System.Drawing.Size(257, 73);
				_accountsPage_RoundingGroupBox.TabIndex = 1300;
				_accountsPage_RoundingGroupBox.TabStop = false;
				// 
				// _accountsPage_RoundingLabel
				// 
				_accountsPage_RoundingLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_RoundingLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_RoundingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_RoundingLabel.Location = new System.Drawing.Point(8, 44);
				_accountsPage_RoundingLabel.Name = "_accountsPage_RoundingLabel";
				_accountsPage_RoundingLabel.Size = new System.Drawing.Size(129, 17);
				_accountsPage_RoundingLabel.TabIndex = 1303;
				_accountsPage_RoundingLabel.Text = "Select rounding account";
				_accountsPage_RoundingLabel.Click += new System.EventHandler(AccountsPage_RoundingLabel_Click);
				// 
				// _accountsPage_RoundByLabel
				// 
				_accountsPage_RoundByLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_RoundByLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_RoundByLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_RoundByLabel.Location = new System.Drawing.Point(8, 22);
				_accountsPage_RoundByLabel.Name = "_accountsPage_RoundByLabel";
				_accountsPage_RoundByLabel.Size = new System.Drawing.Size(137, 17);
				_accountsPage_RoundByLabel.TabIndex = 1304;
				_accountsPage_RoundByLabel.Text = "Round balance to nearest";
				_accountsPage_RoundByLabel.Click += new System.EventHandler(AccountsPage_RoundByLabel_Click);
				// 
				// _accountsPage_DiagnosticsGroupBox
				// 
				_accountsPage_DiagnosticsGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsBlankCountLabel);
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsInvalidCountLabel);
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsDuplicateCountLabel);
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsBlankLabel);
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsInvalidLabel);
				_accountsPage_DiagnosticsGroupBox.Controls.Add(_accountsPage_DiagnosticsDuplicateLabel);
				_accountsPage_DiagnosticsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_DiagnosticsGroupBox.Location = new System.Drawing.Point(120, 320);
				_accountsPage_DiagnosticsGroupBox.Name = "_accountsPage_DiagnosticsGroupBox";
				_accountsPage_DiagnosticsGroupBox.Size = new System.Drawing.Size(161, 73);
				_accountsPage_DiagnosticsGroupBox.TabIndex = 1301;
				_accountsPage_DiagnosticsGroupBox.TabStop = false;
				// 
				// _accountsPage_DiagnosticsBlankCountLabel
				// 
				_accountsPage_DiagnosticsBlankCountLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsBlankCountLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsBlankCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_DiagnosticsBlankCountLabel.Location = new System.Drawing.Point(118, 46);
				_accountsPage_DiagnosticsBlankCountLabel.Name = "_accountsPage_DiagnosticsBlankCountLabel";
				_accountsPage_DiagnosticsBlankCountLabel.Size = new System.Drawing.Size(32, 17);
				_accountsPage_DiagnosticsBlankCountLabel.TabIndex = 0;
				_accountsPage_DiagnosticsBlankCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// _accountsPage_DiagnosticsInvalidCountLabel
				// 
				_accountsPage_DiagnosticsInvalidCountLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsInvalidCountLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsInvalidCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_DiagnosticsInvalidCountLabel.Location = new System.Drawing.Point(118, 30);
				_accountsPage_DiagnosticsInvalidCountLabel.Name = "_accountsPage_DiagnosticsInvalidCountLabel";
				_accountsPage_DiagnosticsInvalidCountLabel.Size = new System.Drawing.Size(32, 17);
				_accountsPage_DiagnosticsInvalidCountLabel.TabIndex = 1;
				_accountsPage_DiagnosticsInvalidCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// _accountsPage_DiagnosticsDuplicateCountLabel
				// 
				_accountsPage_DiagnosticsDuplicateCountLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsDuplicateCountLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsDuplicateCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_DiagnosticsDuplicateCountLabel.Location = new System.Drawing.Point(118, 12);
				_accountsPage_DiagnosticsDuplicateCountLabel.Name = "_accountsPage_DiagnosticsDuplicateCountLabel";
				_accountsPage_DiagnosticsDuplicateCountLabel.Size = new System.Drawing.Size(32, 20);
				_accountsPage_DiagnosticsDuplicateCountLabel.TabIndex = 2;
				_accountsPage_DiagnosticsDuplicateCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// _accountsPage_DiagnosticsBlankLabel
				// 
				_accountsPage_DiagnosticsBlankLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsBlankLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsBlankLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_DiagnosticsBlankLabel.Location = new System.Drawing.Point(8, 46);
				_accountsPage_DiagnosticsBlankLabel.Name = "_accountsPage_DiagnosticsBlankLabel";
				_accountsPage_DiagnosticsBlankLabel.Size = new System.Drawing.Size(131, 17);
				_accountsPage_DiagnosticsBlankLabel.TabIndex = 3;
				_accountsPage_DiagnosticsBlankLabel.Text = "Blank item(s):";
				_accountsPage_DiagnosticsBlankLabel.Click += new System.EventHandler(AccountsPage_DiagnosticsBlankLabel_Click);
				// 
				// _accountsPage_DiagnosticsInvalidLabel
				// 
				_accountsPage_DiagnosticsInvalidLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsInvalidLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsInvalidLabel.ForeColor = System.Drawing.Color.Red;
				_accountsPage_DiagnosticsInvalidLabel.Location = new System.Drawing.Point(8, 30);
				_accountsPage_DiagnosticsInvalidLabel.Name = "_accountsPage_DiagnosticsInvalidLabel";
				_accountsPage_DiagnosticsInvalidLabel.Size = new System.Drawing.Size(131, 17);
				_accountsPage_DiagnosticsInvalidLabel.TabIndex = 4;
				_accountsPage_DiagnosticsInvalidLabel.Text = "Invalid account(s):";
				// 
				// _accountsPage_DiagnosticsDuplicateLabel
				// 
				_accountsPage_DiagnosticsDuplicateLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_DiagnosticsDuplicateLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_DiagnosticsDuplicateLabel.ForeColor = System.Drawing.Color.Blue;
				_accountsPage_DiagnosticsDuplicateLabel.Location = new System.Drawing.Point(8, 14);
				_accountsPage_DiagnosticsDuplicateLabel.Name = "_accountsPage_DiagnosticsDuplicateLabel";
				_accountsPage_DiagnosticsDuplicateLabel.Size = new System.Drawing.Size(131, 17);
				_accountsPage_DiagnosticsDuplicateLabel.TabIndex = 5;
				_accountsPage_DiagnosticsDuplicateLabel.Text = "Duplicate account(s):";
				// 
				// _accountsPage_AppendOverwriteGroupBox
				// 
				_accountsPage_AppendOverwriteGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_AppendOverwriteGroupBox.Controls.Add(_accountsPage_OverwriteRadioButton);
				_accountsPage_AppendOverwriteGroupBox.Controls.Add(_accountsPage_AppendRadioButton);
				_accountsPage_AppendOverwriteGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_AppendOverwriteGroupBox.Location = new System.Drawing.Point(16, 320);
				_accountsPage_AppendOverwriteGroupBox.Name = "_accountsPage_AppendOverwriteGroupBox";
				_accountsPage_AppendOverwriteGroupBox.Size = new System.Drawing.Size(97, 73);
				_accountsPage_AppendOverwriteGroupBox.TabIndex = 1200;
				_accountsPage_AppendOverwriteGroupBox.TabStop = false;
				// 
				// _accountsPage_OverwriteRadioButton
				// 
				_accountsPage_OverwriteRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_OverwriteRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_OverwriteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_OverwriteRadioButton.Location = new System.Drawing.Point(8, 40);
				_accountsPage_OverwriteRadioButton.Name = "_accountsPage_OverwriteRadioButton";
				_accountsPage_OverwriteRadioButton.Size = new System.Drawing.Size(73, 17);
				_accountsPage_OverwriteRadioButton.TabIndex = 1202;
				_accountsPage_OverwriteRadioButton.Text = "Overwrite";
				_accountsPage_OverwriteRadioButton.UseVisualStyleBackColor = false;
				_accountsPage_OverwriteRadioButton.CheckedChanged += new System.EventHandler(AccountsPage_OverwriteRadioButton_CheckChanged);
				// 
				// _accountsPage_AppendRadioButton
				// 
				_accountsPage_AppendRadioButton.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_AppendRadioButton.Checked = true;
				_accountsPage_AppendRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_AppendRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_AppendRadioButton.Location = new System.Drawing.Point(8, 16);
				_accountsPage_AppendRadioButton.Name = "_accountsPage_AppendRadioButton";
				_accountsPage_AppendRadioButton.Size = new System.Drawing.Size(81, 25);
				_accountsPage_AppendRadioButton.TabIndex = 1201;
				_accountsPage_AppendRadioButton.TabStop = true;
				_accountsPage_AppendRadioButton.Text = "Append";
				_accountsPage_AppendRadioButton.UseVisualStyleBackColor = false;
				_accountsPage_AppendRadioButton.CheckedChanged += new System.EventHandler(AccountsPage_AppendRadioButton_CheckChanged);
				// 
				// _accountsPage_ChartOfAccountsLabel
				// 
				_accountsPage_ChartOfAccountsLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_ChartOfAccountsLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_ChartOfAccountsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_ChartOfAccountsLabel.Location = new System.Drawing.Point(16, 48);
				_accountsPage_ChartOfAccountsLabel.Name = "_accountsPage_ChartOfAccountsLabel";
				_accountsPage_ChartOfAccountsLabel.Size = new System.Drawing.Size(105, 25);
				_accountsPage_ChartOfAccountsLabel.TabIndex = 1302;
				_accountsPage_ChartOfAccountsLabel.Text = "Chart of Accounts:";
				// 
				// _accountsPage_FundMaskLabel
				// 
				_accountsPage_FundMaskLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_FundMaskLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_FundMaskLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_FundMaskLabel.Location = new System.Drawing.Point(465, 48);
				_accountsPage_FundMaskLabel.Name = "_accountsPage_FundMaskLabel";
				_accountsPage_FundMaskLabel.Size = new System.Drawing.Size(85, 25);
				_accountsPage_FundMaskLabel.TabIndex = 1303;
				_accountsPage_FundMaskLabel.Text = "Fund mask:Off";
				// 
				// _accountsPage_SelectEngagementTrialBalanceLabel
				// 
				_accountsPage_SelectEngagementTrialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
				_accountsPage_SelectEngagementTrialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
				_accountsPage_SelectEngagementTrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				_accountsPage_SelectEngagementTrialBalanceLabel.Location = new System.Drawing.Point(17, 28);
				_accountsPage_SelectEngagementTrialBalanceLabel.Name = "_accountsPage_SelectEngagementTrialBalanceLabel";
				_accountsPage_SelectEngagementTrialBalanceLabel.Size = new System.Drawing.Size(287, 25);
				_accountsPage_SelectEngagementTrialBalanceLabel.TabIndex = 1304;
				_accountsPage_SelectEngagementTrialBalanceLabel.Text = "Select Galdalin Engagement Trial Balance:";
				// 
				// _mainTab_Page5_SummaryPage
				// 
				_mainTab_Page5_SummaryPage.Controls.Add(_summaryPage_PageGroupBox);
				_mainTab_Page5_SummaryPage.Location = new System.Drawing.Point(4, 22);
				_mainTab_Page5_SummaryPage.Name = "_mainTab_Page5_SummaryPage";
				_mainTab_Page5_SummaryPage.Size = new System.Drawing.Size(632, 427);
				_mainTab_Page5_SummaryPage.TabIndex = 105;
				_mainTab_Page5_SummaryPage.Text = "_mainTab_Page5_SummaryPage";
				// 
				// _summaryPage_PageGroupBox
				// 
				_summaryPage_PageGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_summaryPage_PageGroupBox.Controls.Add(_summaryPage_SummaryPictureBox);
				_summaryPage_PageGroupBox.Controls.Add(_summaryPage_WizardGraphicPictureBox);
				_summaryPage_PageGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_summaryPage_PageGroupBox.Location = new System.Drawing.Point(8, 12);
				_summaryPage_PageGroupBox.Name = "_summaryPage_PageGroupBox";
				_summaryPage_PageGroupBox.Size = new System.Drawing.Size(561, 401);
				_summaryPage_PageGroupBox.TabIndex = 0;
				_summaryPage_PageGroupBox.TabStop = false;
				// 
				// _summaryPage_SummaryPictureBox
				// 
				_summaryPage_SummaryPictureBox.BackColor = System.Drawing.SystemColors.Control;
				_summaryPage_SummaryPictureBox.Controls.Add(_summaryPage_SummaryGroupBox);
				_summaryPage_SummaryPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_summaryPage_SummaryPictureBox.Location = new System.Drawing.Point(152, 24);
				_summaryPage_SummaryPictureBox.Name = "_summaryPage_SummaryPictureBox";
				_summaryPage_SummaryPictureBox.Size = new System.Drawing.Size(385, 289);
				_summaryPage_SummaryPictureBox.TabIndex = 0;
				_summaryPage_SummaryPictureBox.TabStop = false;
				// 
				// _summaryPage_SummaryGroupBox
				// 
				_summaryPage_SummaryGroupBox.BackColor = System.Drawing.SystemColors.Control;
				_summaryPage_SummaryGroupBox.Controls.Add(_summaryPage_SummaryTextBox);
				_summaryPage_SummaryGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
				_summaryPage_SummaryGroupBox.Location = new System.Drawing.Point(8, 8);
				_summaryPage_SummaryGroupBox.Name = "_summaryPage_SummaryGroupBox";
				_summaryPage_SummaryGroupBox.Size = new System.Drawing.Size(361, 265);
				_summaryPage_SummaryGroupBox.TabIndex = 0;
				_summaryPage_SummaryGroupBox.TabStop = false;
				_summaryPage_SummaryGroupBox.Text = "Summary";
				// 
				// _summaryPage_SummaryTextBox
				// 
				_summaryPage_SummaryTextBox.AcceptsReturn = true;
				_summaryPage_SummaryTextBox.BackColor = System.Drawing.SystemColors.Menu;
				_summaryPage_SummaryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
				_summaryPage_SummaryTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
				_summaryPage_SummaryTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				_summaryPage_SummaryTextBox.Location = new System.Drawing.Point(8, 16);
				_summaryPage_SummaryTextBox.MaxLength = 0;
				_summaryPage_SummaryTextBox.Multiline = true;
				_summaryPage_SummaryTextBox.Name = "_summaryPage_SummaryTextBox";
				_summaryPage_SummaryTextBox.ReadOnly = true;
				_summaryPage_SummaryTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				_summaryPage_SummaryTextBox.Size = new System.Drawing.Size(345, 244);
				_summaryPage_SummaryTextBox.TabIndex = 0;
				_summaryPage_SummaryTextBox.TabStop = false;
				// 
				// _summaryPage_WizardGraphicPictureBox
				// 
				_summaryPage_WizardGraphicPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				_summaryPage_WizardGraphicPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
				_summaryPage_WizardGraphicPictureBox.Location = new System.Drawing.Point(15, 35);
				_summaryPage_WizardGraphicPictureBox.Name = "_summaryPage_WizardGraphicPictureBox";
				_summaryPage_WizardGraphicPictureBox.Size = new System.Drawing.Size(130, 260);
				_summaryPage_WizardGraphicPictureBox.TabIndex = 1;
				_summaryPage_WizardGraphicPictureBox.TabStop = false;
				// 
				// FormImportWizard
				// 
				this.AcceptButton = _bottomPane_NextButton;
				this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				this.BackColor = System.Drawing.SystemColors.Control;
				this.CancelButton = _bottomPane_CancelButton;
				this.ClientSize = new System.Drawing.Size(639, 467);
				this.Controls.Add(_bottomPane_HelpButton);
				this.Controls.Add(_bottomPane_NextButton);
				this.Controls.Add(_bottomPane_CancelButton);
				this.Controls.Add(_thirdPartyTabControl);
				this.Controls.Add(_bottomPane_BackButton);
				this.Controls.Add(_galdalinTbTabControl);
				this.Controls.Add(_mainTabControl);
				this.Controls.Add(_bottomPane_ProgressBar);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.HelpButton = true;
				this.KeyPreview = true;
				this.Location = new System.Drawing.Point(254, 132);
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "FormImportWizard";
				this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				this.Text = "Import Conversion Wizard ";
				this.Closed += new System.EventHandler(Form_Closed);
				this.Load += new System.EventHandler(Form_Load);
				this.Click += new System.EventHandler(Form_Click);
				this.HelpRequested += new System.Windows.Forms.HelpEventHandler(Form_HelpRequested);
				this.KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
				this.Resize += new System.EventHandler(Form_Resize);
				tableLayoutPanelTaxCOA.ResumeLayout(false);
				_galdalinTbPage_ChartOfAccountsGroupBox.ResumeLayout(false);
				_galdalinTbPage_AppendOrOverwriteGroupBox.ResumeLayout(false);
				_galdalinTbPage_TaxInfoGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_listViewHelper).EndInit();
				((System.ComponentModel.ISupportInitialize)_listBoxComboBoxHelper).EndInit();
				((System.ComponentModel.ISupportInitialize)_commandButtonHelper).EndInit();
				_thirdPartyTabControl.ResumeLayout(false);
				_thirdPartyTab_Page1_SyvofenPage.ResumeLayout(false);
				_syvofenPage_ImportFileGroupBox.ResumeLayout(false);
				_syvofenPage_ImportFileGroupBox.PerformLayout();
				_syvofenPage_ChartOfAccountsGroupBox.ResumeLayout(false);
				_syvofenPage_ChartOfAccountsGroupBox.PerformLayout();
				_syvofenPage_RoundingGroupBox.ResumeLayout(false);
				_syvofenPage_AppendOverwriteGroupBox.ResumeLayout(false);
				_syvofenPage_TaxInfoGroupBox.ResumeLayout(false);
				_syvofenPage_TaxInfoGroupBox.PerformLayout();
				_thirdPartyTab_Page2_GroupingsPage.ResumeLayout(false);
				_groupingsPage_MappingGroupBox.ResumeLayout(false);
				_groupingsPage_MappingGroupBox.PerformLayout();
				((System.ComponentModel.ISupportInitialize)_groupingsPage_EngagementGroupingsUltraTree).EndInit();
				_groupingsPage_AccountGroupingsGroupBox.ResumeLayout(false);
				_thirdPartyTab_Page6_CsaPage.ResumeLayout(false);
				_csaPage_TaxInfoGroupBox.ResumeLayout(false);
				_csaPage_TaxInfoGroupBox.PerformLayout();
				_csaPage_ChartOfAccountsGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_csaPage_PriorPeriodsNumericUpDown).EndInit();
				((System.ComponentModel.ISupportInitialize)_csaPage_RoundingPictureBox).EndInit();
				_csaPage_RoundingPictureBox.ResumeLayout(false);
				_csaPage_RoundingGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_csaPage_AppendOverwritePictureBox).EndInit();
				_csaPage_AppendOverwritePictureBox.ResumeLayout(false);
				_csaPage_AppendOverwriteGroupBox.ResumeLayout(false);
				_csaPage_ClientGroupBox.ResumeLayout(false);
				_csaPage_ClientGroupBox.PerformLayout();
				_galdalinTbTabControl.ResumeLayout(false);
				_galdalinTbTab_Page1_GaldalinTbPage.ResumeLayout(false);
				_galdalinTbPage_ClientInfoGroupBox.ResumeLayout(false);
				_galdalinTbPage_ClientInfoGroupBox.PerformLayout();
				_galdalinTbPage_CurrentPeriodInfoGroupBox.ResumeLayout(false);
				_galdalinTbTab_Page5_Summary.ResumeLayout(false);
				_galdalinTbSummaryPage_PageGroupBox.ResumeLayout(false);
				_galdalinTbSummaryPage_SummaryGroupBox.ResumeLayout(false);
				_galdalinTbSummaryPage_SummaryGroupBox.PerformLayout();
				((System.ComponentModel.ISupportInitialize)_galdalinTbSummaryPage_WizardGraphicPictureBox).EndInit();
				_mainTabControl.ResumeLayout(false);
				_mainTab_Page0_ImportSourcePage.ResumeLayout(false);
				_importSourcePage_PageGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_importSourcePage_PictureBox).EndInit();
				_importSourcePage_PictureBox.ResumeLayout(false);
				_importSourcePage_ImportSourceGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_importSourcePage_WizardGraphicPictureBox).EndInit();
				_mainTab_Page1_TextFilePage.ResumeLayout(false);
				_textFilePage_PageGroupBox.ResumeLayout(false);
				_textFilePage_PageGroupBox.PerformLayout();
				((System.ComponentModel.ISupportInitialize)_textFilePage_PriorPeriodsNumericUpDown).EndInit();
				_textFilePage_DelimiterGroupBox.ResumeLayout(false);
				_mainTab_Page4_AccountsPage.ResumeLayout(false);
				_accountsPage_PageGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_accountsPage_AccountsGrid).EndInit();
				_accountsPage_RoundingGroupBox.ResumeLayout(false);
				_accountsPage_DiagnosticsGroupBox.ResumeLayout(false);
				_accountsPage_AppendOverwriteGroupBox.ResumeLayout(false);
				_mainTab_Page5_SummaryPage.ResumeLayout(false);
				_summaryPage_PageGroupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)_summaryPage_SummaryPictureBox).EndInit();
				_summaryPage_SummaryPictureBox.ResumeLayout(false);
				_summaryPage_SummaryGroupBox.ResumeLayout(false);
				_summaryPage_SummaryGroupBox.PerformLayout();
				((System.ComponentModel.ISupportInitialize)_summaryPage_WizardGraphicPictureBox).EndInit();
				ResumeLayout(false);
			}
			catch (System.Exception ex)
			{
				PostSharp.Aspects.MethodExecutionArgs arg = new PostSharp.Aspects.MethodExecutionArgs(null, null);
				arg.Exception = ex;
				PostSharp.ImplementationDetails_182e9c56.AspectInstances.ExceptionTraceAspect890.OnException(arg);
				throw;
			}
		}
	}
}
