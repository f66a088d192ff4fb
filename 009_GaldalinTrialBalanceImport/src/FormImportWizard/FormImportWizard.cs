/*
 * Declares the state and controls of a multi-page Windows Forms import wizard that implements
 * IFormImportWizard. Its pages cover choosing an import source, a delimited text file, pasted
 * accounts, a summary, the product's own export file, and the third-party Syvofen, Csa and
 * groupings pages. Three TabController fields are typed by page-index enums named for the main,
 * export-file and third-party tab controls. The bottom-pane Back, Next, Cancel and Help buttons
 * forward to the class's navigation, close and help methods. The Create...ImportResultFromForm
 * methods turn page state into result objects; only the export-file one copies values off the
 * form, so its page data must be loaded before it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Syvofen;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.GaldalinTb;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Import.Tabs;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	partial class FormImportWizard
		: System.Windows.Forms.Form, IFormImportWizard
	{
		#region Declarations

		#region Constants

		private const int FormId = 5600;

		#endregion

		private bool _roundingAccountComboBoxAccountsPagePopulated = false;
		/// <summary>
		/// Readonly, so it can be assigned only here or in a constructor and keeps the same binder
		/// entity reference for the form's whole lifetime.
		/// </summary>
		private readonly IBinderEntity _binderEntity;
		private BL.ITrialBalanceLegacyConnection _trialBalanceConnection;
		/// <summary>
		/// Typed as a plain ComboBox reference, separate from each page's own engagement trial
		/// balance box (_syvofenPage_, _csaPage_, _galdalinTbPage_, _textFilePage_,
		/// _accountsPage_); nothing in these declarations assigns it, so it is null until other
		/// code in the class sets it.
		/// </summary>
		private ComboBox _inUse_EngagementTrialBalanceComboBox;
		private ComboBox _inUse_RoundingAccountComboBox;
		private ComboBox _inUse_RoundByComboBox;
		private CheckBox _inUse_ConvertTaxCodeCheckBox;
		private ComboBox _inUse_TaxVendorComboBox;
		private ComboBox _inUse_TaxEntityComboBox;
		/// <summary>
		/// Readonly with a null initializer, so it stays null unless a constructor assigns it; code
		/// reading it must allow for null.
		/// </summary>
		private readonly PeriodTypeInfo _binderPeriodTypeInfo = null;
		private readonly BinderGuid _binderGuid;
		/// <summary>
		/// The readonly initial workpaper GUID cannot change after construction, while
		/// _workpaperGuid below is writable, so the two can differ once the wizard has run.
		/// </summary>
		private readonly WorkpaperGuid _initialWorkpaperGuid;
		private WorkpaperGuid _workpaperGuid;
		private ITrialBalanceEntity _trialBalanceEntity;
		private RoundingAccountComboItem _newRoundingAccountItem;
		private bool _createRoundingAccount;
		/// <summary>
		/// BindingList raises ListChanged when items are added, removed or replaced, which lets any
		/// control bound to it refresh without being repopulated by hand.
		/// </summary>
		private BindingList<RoundingAccountComboItem> _roundingItemList;
		private ComboBox _inUse_GifiCodeComboBox;
		/// <summary>
		/// Starts null and is not set by CreateGaldalinTbImportResultFromForm, which returns a new
		/// result instead; any assignment to this field happens elsewhere in the class.
		/// </summary>
		private IGaldalinTbImportResult _galdalinTbImportResult = null;
		private int _galdalinTbPageData_engagementTaxYear = 0;
		/// <summary>
		/// Read by CreateGaldalinTbImportResultFromForm, which takes the description of the last
		/// element, so the array's order decides which period becomes LastPeriod; it must be
		/// non-null and non-empty before that call.
		/// </summary>
		private PeriodElement[] _galdalinTbPageData_periods;
		/// <summary>
		/// Supplies the Classifications and IsUnderScoreApplied values that
		/// CreateGaldalinTbImportResultFromForm copies, so it must be loaded before that method
		/// runs.
		/// </summary>
		private GaldalinTbXmlDocument _galdalinTbXml;
		private ComboBox _inUse_TaxYearComboBox;
		private bool _importSourceRadioButtonAreInitialized = false;
		private IThirdPartyImportProxy _inUse_thirdPartyImportProxy = null;
		private TBLiveEditMgr _liveEditor;
		/// <summary>
		/// Typed as the base result interface, so it can hold a result from any import source,
		/// unlike the source-specific _galdalinTbImportResult.
		/// </summary>
		private IBaseImportResult _importResult = null;
		private SyvofenImportProxy _syvofenImportProxy = null;
		private int _syvofenPageData_FinalPeriod = 0;
		private bool _syvofenPageData_ShowGifi = false;
		private int _syvofenPageData_StartPeriod = 0;
		/// <summary>
		/// Starts at 1 while the other per-page numeric fields start at 0, so a text file import
		/// begins with one prior period until the value is changed.
		/// </summary>
		private int _textFilePageData_NumberOfPriorPeriods = 1;
		private CsaImportProxy _csaImportProxy = null;
		private Galdalin.TrialBalance.Infrastructure.Enums.ImportSourceType _importSourceTypeChange;

		private readonly EngagementGroupingsTree _groupingsPage_engagementGroupingsTree;
		private readonly ExternalGroupingsListView _groupingsPage_externalGroupingsListView;
		private System.Windows.Forms.ContextMenu _accountsPage_columnMenu;
		private string _accountsPageData_clipboardText;
		private int _accountsPageData_clipboardTextColumnCount;
		private int _accountsPageData_clipboardTextRowCount;
		private int _accountsPageData_columnCountNeeded = 0;
		private bool _accountsPageData_columnMenuOn = false;
		private bool _accountsPageData_gridHeaderChanged = false;
		private DataTable _clipBoardDataTable;
		private DataTable _clipBoardDataTableOriginal;
		int accountsPageData_selectedColumnIndex;
		/// <summary>
		/// Readonly, so the delegate is fixed once the form is constructed.
		/// </summary>
		private readonly DelegateImportRoundingAccount _delegateImportRoundingAccount;
		private bool _disposed;
		int _hwndHelp;
		private bool _setupCompleted;
		/// <summary>
		/// DebuggerBrowsableState.Never hides this and the other attributed fields from the
		/// debugger's variable windows; it changes nothing at run time.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Import.Tabs.TabController<PageIndex_MainTab> MainTabController;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Import.Tabs.TabController<PageIndex_GaldalinTbTab> GaldalinTbTabController;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Import.Tabs.TabController<PageIndex_ThirdPartyTab> ThirdPartyTabController;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Galdalin.TrialBalance.Infrastructure.Enums.ImportSourceType CachedImportSourceType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WorkpaperGuid CachedWorkpaperGuid;
		/// <summary>
		/// Holds a starting height; the plain int defaults to 0 until it is assigned.
		/// </summary>
		private int _initialHeight;
		private int _initialWidth;
		private Infragistics.Win.UltraWinGrid.UltraGrid _accountsPage_AccountsGrid;
		private System.Windows.Forms.GroupBox _accountsPage_AppendOverwriteGroupBox;
		private System.Windows.Forms.RadioButton _accountsPage_AppendRadioButton;
		private System.Windows.Forms.Label _accountsPage_ChartOfAccountsLabel;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsBlankCountLabel;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsBlankLabel;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsDuplicateCountLabel;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsDuplicateLabel;
		private System.Windows.Forms.GroupBox _accountsPage_DiagnosticsGroupBox;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsInvalidCountLabel;
		private System.Windows.Forms.Label _accountsPage_DiagnosticsInvalidLabel;
		private System.Windows.Forms.ListView _accountsPage_EmptyListView;
		private System.Windows.Forms.Label _accountsPage_FundMaskLabel;
		private System.Windows.Forms.RadioButton _accountsPage_OverwriteRadioButton;
		private System.Windows.Forms.GroupBox _accountsPage_PageGroupBox;
		private System.Windows.Forms.ComboBox _accountsPage_RoundByComboBox;
		private System.Windows.Forms.Label _accountsPage_RoundByLabel;
		private System.Windows.Forms.ComboBox _accountsPage_RoundingAccountComboBox;
		private System.Windows.Forms.GroupBox _accountsPage_RoundingGroupBox;
		private System.Windows.Forms.Label _accountsPage_RoundingLabel;
		private System.Windows.Forms.Label _accountsPage_SelectEngagementTrialBalanceLabel;
		private System.Windows.Forms.ComboBox _accountsPage_EngagementTrialBalanceComboBox;
		private System.Windows.Forms.Button _bottomPane_BackButton;
		private System.Windows.Forms.Button _bottomPane_CancelButton;
		private System.Windows.Forms.Button _bottomPane_HelpButton;
		private System.Windows.Forms.Button _bottomPane_NextButton;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar _bottomPane_ProgressBar;
		private System.Windows.Forms.GroupBox _syvofenPage_AppendOverwriteGroupBox;
		private System.Windows.Forms.RadioButton _syvofenPage_AppendRadioButton;
		private System.Windows.Forms.GroupBox _syvofenPage_ChartOfAccountsGroupBox;
		private System.Windows.Forms.Button _syvofenPage_ClientFileBrowseButton;
		private System.Windows.Forms.CheckBox _syvofenPage_ConvertTaxCodeCheckBox;
		private System.Windows.Forms.ComboBox _syvofenPage_CurrentPeriodBalanceTypeComboBox;
		private System.Windows.Forms.Label _syvofenPage_CurrentPeriodBalanceTypeLabel;
		private System.Windows.Forms.ComboBox _syvofenPage_CurrentPeriodComboBox;
		private System.Windows.Forms.Label _syvofenPage_CurrentPeriodLabel;
		private System.Windows.Forms.ComboBox _syvofenPage_EngagementTrialBalanceComboBox;
		private System.Windows.Forms.ComboBox _syvofenPage_EntityComboBox;
		private System.Windows.Forms.Label _syvofenPage_EntityLabel;
		private System.Windows.Forms.Label _syvofenPage_FileNameLabel;
		private System.Windows.Forms.TextBox _syvofenPage_FileNameTextBox;
		private System.Windows.Forms.ComboBox _syvofenPage_GifiCodeComboBox;
		private System.Windows.Forms.Label _syvofenPage_GifiCodeLabel;
		private System.Windows.Forms.GroupBox _syvofenPage_ImportFileGroupBox;
		private System.Windows.Forms.RadioButton _syvofenPage_OverwriteRadioButton;
		private System.Windows.Forms.ComboBox _syvofenPage_PeriodSequenceComboBox;
		private System.Windows.Forms.Label _syvofenPage_PeriodSequenceLabel;
		private System.Windows.Forms.ComboBox _syvofenPage_RoundByComboBox;
		private System.Windows.Forms.Label _syvofenPage_RoundByLabel;
		private System.Windows.Forms.ComboBox _syvofenPage_RoundingAccountComboBox;
		private System.Windows.Forms.Label _syvofenPage_RoundingAccountLabel;
		private System.Windows.Forms.GroupBox _syvofenPage_RoundingGroupBox;
		private System.Windows.Forms.ComboBox _syvofenPage_TaxEntityComboBox;
		private System.Windows.Forms.Label _syvofenPage_TaxEntityLabel;
		private System.Windows.Forms.GroupBox _syvofenPage_TaxInfoGroupBox;
		private System.Windows.Forms.ComboBox _syvofenPage_TaxVendorComboBox;
		private System.Windows.Forms.Label _syvofenPage_TaxVendorLabel;
		private System.Windows.Forms.ComboBox _syvofenPage_TaxYearComboBox;
		private System.Windows.Forms.Label _syvofenPage_TaxYearLabel;
		private System.Windows.Forms.Label _syvofenPage_TrialBalanceLabel;
		private UpgradeHelpers.VB6.Gui.CommandButtonHelper _commandButtonHelper;
		private System.Windows.Forms.Label _csaPage_13thPeriodNoteLabel_INVESTIGATE;
		private System.Windows.Forms.CheckBox _csaPage_AllActivePeriodsClosedCheckBox;
		private System.Windows.Forms.GroupBox _csaPage_AppendOverwriteGroupBox;
		private System.Windows.Forms.PictureBox _csaPage_AppendOverwritePictureBox;
		private System.Windows.Forms.RadioButton _csaPage_AppendRadioButton;
		private System.Windows.Forms.ComboBox _csaPage_BalanceTypeComboBox;
		private System.Windows.Forms.Label _csaPage_BalanceTypeLabel;
		private System.Windows.Forms.GroupBox _csaPage_ChartOfAccountsGroupBox;
		private System.Windows.Forms.Button _csaPage_ClientFileBrowseButton;
		private System.Windows.Forms.Label _csaPage_ClientFilePathLabel;
		private System.Windows.Forms.TextBox _csaPage_ClientFilePathTextBox;
		private System.Windows.Forms.GroupBox _csaPage_ClientGroupBox;
		private System.Windows.Forms.CheckBox _csaPage_ConvertTaxCodeCheckBox;
		private System.Windows.Forms.ComboBox _csaPage_EngagementTrialBalanceComboBox;
		private System.Windows.Forms.Label _csaPage_EngagementTrialBalanceLabel;
		private System.Windows.Forms.RadioButton _csaPage_OverwriteRadioButton;
		private System.Windows.Forms.Label _csaPage_PriorPeriodsLabel;
		private System.Windows.Forms.NumericUpDown _csaPage_PriorPeriodsNumericUpDown;
		private System.Windows.Forms.ComboBox _csaPage_RoundByComboBox;
		private System.Windows.Forms.Label _csaPage_RoundByLabel;
		private System.Windows.Forms.ComboBox _csaPage_RoundingAccountComboBox;
		private System.Windows.Forms.Label _csaPage_RoundingAccountLabel;
		private System.Windows.Forms.GroupBox _csaPage_RoundingGroupBox;
		private System.Windows.Forms.PictureBox _csaPage_RoundingPictureBox;
		private System.Windows.Forms.ComboBox _csaPage_TaxEntityComboBox;
		private System.Windows.Forms.Label _csaPage_TaxEntityLabel;
		private System.Windows.Forms.GroupBox _csaPage_TaxInfoGroupBox;
		private System.Windows.Forms.ComboBox _csaPage_TaxVendorComboBox;
		private System.Windows.Forms.Label _csaPage_TaxVendorLabel;
		private System.Windows.Forms.ComboBox _csaPage_TaxYearComboBox;
		private System.Windows.Forms.Label _csaPage_TaxYearLabel;
		private System.Windows.Forms.Button _groupingsPage_CollapseButton;
		private System.Windows.Forms.RadioButton _groupingsPage_ConvertAllAndMapRadioButton;
		private System.Windows.Forms.RadioButton _groupingsPage_ConvertAllRadioButton;
		private System.Windows.Forms.ComboBox _groupingsPage_EngagementGroupingListComboBox;
		private System.Windows.Forms.Label _groupingsPage_EngagementGroupingLabel;
		private Infragistics.Win.UltraWinTree.UltraTree _groupingsPage_EngagementGroupingsUltraTree;
		private System.Windows.Forms.Label _groupingsPage_EngagementSelectGroupingLabel;
		private System.Windows.Forms.Button _groupingsPage_ExpandButton;
		private System.Windows.Forms.GroupBox _groupingsPage_AccountGroupingsGroupBox;
		private System.Windows.Forms.Button _groupingsPage_LeftButton;
		private System.Windows.Forms.Button _groupingsPage_LoadMapFileButton;
		private System.Windows.Forms.RadioButton _groupingsPage_MapToOneRadioButton;
		private System.Windows.Forms.GroupBox _groupingsPage_MappingGroupBox;
		private System.Windows.Forms.Button _groupingsPage_RightButton;
		private System.Windows.Forms.Button _groupingsPage_SaveMapFileButton;
		private System.Windows.Forms.ComboBox _groupingsPage_ExternalGroupingListComboBox;
		private System.Windows.Forms.Label _groupingsPage_ExternalGroupingLabel;
		private System.Windows.Forms.ListView _groupingsPage_ExternalGroupingsListViewControl;
		private System.Windows.Forms.Label _groupingsPage_SelectExternalGroupingLabel;
		private System.Windows.Forms.RadioButton _importSourcePage_SyvofenRadioButton;
		private System.Windows.Forms.RadioButton _importSourcePage_CsaRadioButton;
		private System.Windows.Forms.GroupBox _importSourcePage_ImportSourceGroupBox;
		private System.Windows.Forms.GroupBox _importSourcePage_PageGroupBox;
		private System.Windows.Forms.Label _importSourcePage_PasteFromExcelNoteLabel;
		private System.Windows.Forms.RadioButton _importSourcePage_GaldalinTbRadioButton;
		private System.Windows.Forms.PictureBox _importSourcePage_PictureBox;
		private System.Windows.Forms.RadioButton _importSourcePage_TextFileRadioButton;
		private System.Windows.Forms.PictureBox _importSourcePage_WizardGraphicPictureBox;
		private UpgradeHelpers.VB6.Gui.ListControlHelper _listBoxComboBoxHelper;
		private UpgradeHelpers.VB6.Gui.ListViewHelper _listViewHelper;
		private System.Windows.Forms.TabPage _mainTab_Page0_ImportSourcePage;
		private System.Windows.Forms.TabPage _mainTab_Page1_TextFilePage;
		private System.Windows.Forms.TabPage _mainTab_Page2_ObsoletePage;
		private System.Windows.Forms.TabPage _mainTab_Page3_ObsoletePage;
		private System.Windows.Forms.TabPage _mainTab_Page4_AccountsPage;
		private System.Windows.Forms.TabPage _mainTab_Page5_SummaryPage;
		private TabControlWithSuppressedKeyboardNavigation _mainTabControl;
		private System.Windows.Forms.GroupBox _galdalinTbPage_AppendOrOverwriteGroupBox;
		private System.Windows.Forms.RadioButton _galdalinTbPage_AppendRadioButton;
		private System.Windows.Forms.GroupBox _galdalinTbPage_ChartOfAccountsGroupBox;
		private System.Windows.Forms.Button _galdalinTbPage_ClientFileBrowseButton;
		private System.Windows.Forms.TextBox _galdalinTbPage_ClientFileNameTextBox;
		private System.Windows.Forms.GroupBox _galdalinTbPage_ClientInfoGroupBox;
		private System.Windows.Forms.CheckBox _galdalinTbPage_ConvertLeadClassificationsCheckBox;
		private System.Windows.Forms.ComboBox _galdalinTbPage_CurrentPeriodComboBox;
		private System.Windows.Forms.GroupBox _galdalinTbPage_CurrentPeriodInfoGroupBox;
		private System.Windows.Forms.Label _galdalinTbPage_CurrentPeriodLabel;
		private System.Windows.Forms.ComboBox _galdalinTbPage_EngagementTrialBalanceComboBox;
		private System.Windows.Forms.Label _galdalinTbPage_EngagementTrialBalanceLabel;
		private System.Windows.Forms.CheckBox _galdalinTbPage_ConvertTaxCodeCheckBox;
		private System.Windows.Forms.RadioButton _galdalinTbPage_OverwriteRadioButton;
		private System.Windows.Forms.Label _galdalinTbPage_SelectExportFileLabel;
		private System.Windows.Forms.ComboBox _galdalinTbPage_TaxEntityComboBox;
		private System.Windows.Forms.Label _galdalinTbPage_TaxEntityTypeLabel;
		private System.Windows.Forms.GroupBox _galdalinTbPage_TaxInfoGroupBox;
		private System.Windows.Forms.ComboBox _galdalinTbPage_TaxVendorComboBox;
		private System.Windows.Forms.Label _galdalinTbPage_TaxVendorLabel;
		private System.Windows.Forms.GroupBox _galdalinTbSummaryPage_PageGroupBox;
		private System.Windows.Forms.GroupBox _galdalinTbSummaryPage_SummaryGroupBox;
		private System.Windows.Forms.TextBox _galdalinTbSummaryPage_SummaryTextBox;
		private System.Windows.Forms.PictureBox _galdalinTbSummaryPage_WizardGraphicPictureBox;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page0_Empty;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page1_GaldalinTbPage;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page2_OBSOLETE;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page3_OBSOLETE;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page4_OBSOLETE;
		private System.Windows.Forms.TabPage _galdalinTbTab_Page5_Summary;
		private TabControlWithSuppressedKeyboardNavigation _galdalinTbTabControl;
		private System.Windows.Forms.GroupBox _summaryPage_PageGroupBox;
		private System.Windows.Forms.GroupBox _summaryPage_SummaryGroupBox;
		private System.Windows.Forms.PictureBox _summaryPage_SummaryPictureBox;
		private System.Windows.Forms.TextBox _summaryPage_SummaryTextBox;
		private System.Windows.Forms.PictureBox _summaryPage_WizardGraphicPictureBox;
		private System.Windows.Forms.Button _textFilePage_ClientFileBrowseButton;
		private System.Windows.Forms.TextBox _textFilePage_ClientFilePathTextBox;
		private System.Windows.Forms.RadioButton _textFilePage_CommaDelimitedRadioButton;
		private System.Windows.Forms.GroupBox _textFilePage_DelimiterGroupBox;
		private System.Windows.Forms.Label _textFilePage_EngagementTrialBalanceLabel;
		private System.Windows.Forms.GroupBox _textFilePage_PageGroupBox;
		private System.Windows.Forms.Label _textFilePage_NoColumnHeadingsNoteLabel;
		private System.Windows.Forms.Label _textFilePage_PriorPeriodsLabel;
		private System.Windows.Forms.NumericUpDown _textFilePage_PriorPeriodsNumericUpDown;
		private System.Windows.Forms.Label _textFilePage_SelectFileLabel;
		private System.Windows.Forms.RadioButton _textFilePage_TabDelimitedRadioButton;
		private System.Windows.Forms.ComboBox _textFilePage_EngagementTrialBalanceComboBox;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page0_Empty;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page1_SyvofenPage;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page2_GroupingsPage;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page3_OBSOLETE;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page4_OBSOLETE;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page5_OBSOLETE;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page6_CsaPage;
		private System.Windows.Forms.TabPage _thirdPartyTab_Page7_OBSOLETE;
		private TabControlWithSuppressedKeyboardNavigation _thirdPartyTabControl;
		private System.Windows.Forms.ToolTip _toolTipMain;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// Readonly and initialized to false, so only a constructor can make it true; after
		/// construction its value cannot change.
		/// </summary>
		private readonly bool _componentsInitialized = false;

		#endregion

		#region Procedures

		/// <summary>
		/// Expression-bodied, so every read builds a new list in the order Next, Back, Help,
		/// Cancel; adding or removing items changes only that copy, not the form, though the
		/// buttons in it are the form's own controls.
		/// </summary>
		private List<Control> BottomPaneButtons
			=> new List<Control> { _bottomPane_NextButton, _bottomPane_BackButton, _bottomPane_HelpButton, _bottomPane_CancelButton };

		//-----------------------------------------------------------------------------
		private void BackButton_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwards with no arguments; the sender and event args are not used, so the back-step
			// logic does not depend on which control raised the event.
			HandleBackButton();
		}

		//-----------------------------------------------------------------------------
		private void NextButton_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwards with no arguments, like the Back handler, so moving forward is handled in
			// one place whatever triggers the click.
			HandleNextButton();
		}


		//-----------------------------------------------------------------------------
		private void CancelButton_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Close raises the form's closing events, so any FormClosing handler can still cancel
			// it; no wizard state is cleared here first.
			Close();
		}

		//-----------------------------------------------------------------------------
		private void HelpButton_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens help through the class's own method; the event arguments are not passed on.
			InvokeHelp();
		}

		#endregion

		/// <summary>
		/// Builds the result for an import from the product's own export file, reading the current
		/// values straight off the export-file page controls. _galdalinTbPageData_periods and
		/// _galdalinTbXml must already be set; with a null field the initializer throws
		/// NullReferenceException, and with an empty periods array Last() throws
		/// InvalidOperationException. Call it only after the export file has been loaded and its
		/// periods read.
		/// </summary>
		internal IGaldalinTbImportResult CreateGaldalinTbImportResultFromForm()
		{
			// The combo box and text box Text values are the displayed text, so an edited or typed
			// value is copied as shown rather than a selected item object.
			var tmp = new Galdalin.TrialBalance.Import.GaldalinTb.GaldalinTbImportResult()
			{
				EngagementTbName = this._galdalinTbPage_EngagementTrialBalanceComboBox.Text,
				ClientFilePath = this._galdalinTbPage_ClientFileNameTextBox.Text,
				ConvertTaxCodes = this._galdalinTbPage_ConvertTaxCodeCheckBox.Checked,
				ConvertLeadsAndClassifications = this._galdalinTbPage_ConvertLeadClassificationsCheckBox.Checked,
				UnMappedClassCount = 0,
				InvalidAccountsCount = 0,
				LastPeriod = this._galdalinTbPageData_periods.Last().PeriodDescription,
				IsUnderScoreApplied = this._galdalinTbXml.IsUnderScoreApplied
			};

			// UnMappedClassCount stays at the 0 set above unless lead and classification
			// conversion is checked.
			if (tmp.ConvertLeadsAndClassifications)
			{
				var conv = new Galdalin.TrialBalance.Import.AoConvert.AoConvert();
				// Counts each classification Id that matches no ExternalClassification in the
				// conversion list. For Ids [A, B, B] and conversions covering only A the count is
				// 2, because duplicates are counted each time. With an empty conversion list All
				// returns true, so every classification is counted. The conversion list is fetched
				// again for every classification checked.
				tmp.UnMappedClassCount = this._galdalinTbXml.Classifications
					.Select(c => c.Id)
					.Count(cl => conv.GetGaldalinTbClassificationConversions().All(c => c.ExternalClassification != cl));
			}

			// Tax vendor and entity type are copied only when tax code conversion is checked;
			// otherwise they keep whatever default GaldalinTbImportResult gives them, and
			// InvalidAccountsCount stays at the 0 set above in either case.
			if (tmp.ConvertTaxCodes)
			{
				tmp.TaxVendorName = this._galdalinTbPage_TaxVendorComboBox.Text;
				tmp.TaxEntityType = this._galdalinTbPage_TaxEntityComboBox.Text;
			}

			return tmp;
		}

		/// <summary>
		/// Returns a new, empty SyvofenImportResult. None of the third-party page choices are
		/// copied into it here.
		/// </summary>
		internal ISyvofenImportResult CreateSyvofenImportResultFromForm()
		{
			return new SyvofenImportResult();
		}

		/// <summary>
		/// Returns a new, empty CsaImportResult; none of the Csa page choices, such as prior
		/// periods, balance type or rounding, are copied into it here.
		/// </summary>
		internal ICsaImportResult CreateCsaImportResultFromForm()
		{
			return new CsaImportResult();
		}
	}
}
