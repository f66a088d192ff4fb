/*
 * Builds the trial-balance import wizard form and keeps its accounts-page grouping names in step
 * with the selected trial balance. The constructor records the import source and the binder and
 * workpaper identifiers, loads the binder, and runs InitializeComponent. It then wraps the
 * designer's controls in tab controllers, a trial balance connection and groupings tree and list
 * helpers. SelectTrialBalanceEntity resolves the workpaper from the combo box text and reloads
 * _trialBalanceEntity, which PopulateGroupingListNames reads into the Id-to-name map that
 * CheckGroupingLists tests against the accounts grid captions. GetHelpContextCode maps the import
 * source and the selected tab pages to a help topic, and ScaleControl stores the factor that
 * SetupFormGraphics uses for the arrow images.
 */
namespace Galdalin.TrialBalance.Import.FormImportWizard;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Drawing;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Import.Common;

using Galdalin.TrialBalance.Import.Groupings;

using Galdalin.TrialBalance.Import.Tabs;

using Galdalin.TrialBalance.Import.Properties;

using Infragistics.Win.UltraWinGrid;

internal partial class FormImportWizard : Form, IFormImportWizard
{
    #region Accounts

    #region Helpers

    /// <summary>
    /// Returns true only when every group and sub-group column has a tag in
    /// _accountsPageData_groupingListNames and a header caption that starts with that grouping's
    /// name. With no such columns it returns true. For example, tag 7 mapped to "Funds" passes for
    /// the caption "Funds (2)" but fails for "Fund", because "Fund" does not start with "Funds".
    /// </summary>
    private bool CheckGroupingLists()
    {
        try
        {
            var groupIndexColumns = GetGroupIndexColumns();
            // Group columns with no grouping lists on the trial balance mean the grid layout no
            // longer matches the entity.
            if (groupIndexColumns.Count > 0 && !_trialBalanceEntity.GroupingLists.Any())
            {
                return false;
            }
            foreach (GroupTagColumnIndex g in groupIndexColumns)
            {
                // Only lists with TaxEntityNumber 0 are in the map, so a tag from any other list,
                // or from no list, fails here.
                if (!_accountsPageData_groupingListNames.TryGetValue(g.Tag, out string groupingName))
                {
                    return false;
                }
                // string.StartsWith(string) uses a culture-sensitive comparison, so the caption
                // only has to begin with the name; any suffix after it is allowed.
                if (!AccountsGridColumns[g.ColumnIndex].Header.Caption.StartsWith(groupingName))
                {
                    return false;
                }
            }
            // Sub-group columns are checked the same way against the same map; no emptiness test
            // is needed because any missing tag already returns false.
            var subGroupIndexColumns = GetSubGroupIndexColumns();
            foreach (GroupTagColumnIndex g in subGroupIndexColumns)
            {
                if (!_accountsPageData_groupingListNames.TryGetValue(g.Tag, out string groupingName))
                {
                    return false;
                }
                if (!AccountsGridColumns[g.ColumnIndex].Header.Caption.StartsWith(groupingName))
                {
                    return false;
                }
            }
            return true;
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// Clears the map first so names from a previously selected trial balance cannot survive a
    /// switch. Dictionary.Add throws on a repeated Id, and that exception is traced and rethrown.
    /// </summary>
    private void PopulateGroupingListNames()
    {
        try
        {
            _accountsPageData_groupingListNames.Clear();

            // Lists with a nonzero TaxEntityNumber are left out of the map, so columns tagged with
            // them will fail CheckGroupingLists.
            foreach (IGroupingListEntity groupingList in _trialBalanceEntity.GroupingLists.Where(gl => gl.TaxEntityNumber == 0).OrderBy(gl => gl.Sequence))
            {
                _accountsPageData_groupingListNames.Add(groupingList.Id, groupingList.Name);
            }
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    #endregion

    #endregion

    #region Var

    /// <summary>
    /// Stays null until the constructor assigns it after InitializeComponent; callers such as
    /// GetHelpContextCode dereference it with !.
    /// </summary>
    private TabController<PageIndex_MainTab>? MainTab
    {
        get
        {
            try 
            { 
                return MainTabController; 
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
        set
        {
            try 
            { 
                MainTabController = value;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
    }

    private TabController<PageIndex_GaldalinTbTab>? GaldalinTbTab
    {
        get
        {
            try 
            { 
                return GaldalinTbTabController; 
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
        set
        {
            try 
            { 
                GaldalinTbTabController = value;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
    }
    
    private TabController<PageIndex_ThirdPartyTab>? ThirdPartyTab
    {
        get
        {
            try 
            { 
                return ThirdPartyTabController; 
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
        set
        {
            try 
            { 
                ThirdPartyTabController = value;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
    }

    /// <summary>
    /// Starts true, so tax conversion is on for the GaldalinTb path until it is changed elsewhere.
    /// </summary>
    private bool _galdalinTbPageData_convertTax = true;
    private string _textFilePageData_fileName = string.Empty;
    private FormImportWizard.GroupingsPageStateInfo _groupingsPageState = new();
    /// <summary>
    /// Keyed by grouping list Id, with the list name as value; filled by PopulateGroupingListNames
    /// and read by CheckGroupingLists.
    /// </summary>
    private Dictionary<int, string> _accountsPageData_groupingListNames = [];
    private bool _accountsPageData_fundsMaskOn = true;
    /// <summary>
    /// Starts true and stays true until the accounts grid is first clicked.
    /// </summary>
    private bool _accountsPageData_gridNeverClicked = true;

    /// <summary>
    /// Holds the last factor passed to ScaleControl; before any scaling it is an empty SizeF.
    /// </summary>
    private SizeF _scaleFactor;

    private readonly string[] visualControls = ["components", "_toolTipMain", "_listViewHelper", "_listBoxComboBoxHelper", "_commandButtonHelper"];

    #endregion

    #region Methods

    #region Construction and Destruction

    /// <summary>
    /// The order matters: the binder is loaded before InitializeComponent, and every wrapper around
    /// a designer control is built after it, because those controls exist only once the designer
    /// code has run.
    /// </summary>
    public FormImportWizard(ICommandContext commandContext, ImportSourceType initialImportSourceType, DelegateImportRoundingAccount? delegateImportRoundingAccount) : base()
    {
        try
        {
            ImportSource = initialImportSourceType;
            // A remembered source change is kept only when the wizard starts as WizardModel; every
            // other start records Undefined.
            _importSourceTypeChange = ImportSource == ImportSourceType.WizardModel ? ImportSource : ImportSourceType.Undefined;
            _delegateImportRoundingAccount = delegateImportRoundingAccount;

            _binderGuid = commandContext.BinderGuid;
            _initialWorkpaperGuid = commandContext.WorkpaperGuid;

            // _workpaperGuid starts equal to _initialWorkpaperGuid but is replaced by
            // SelectTrialBalanceEntity, while the initial value stays as given.
            _workpaperGuid = commandContext.WorkpaperGuid;

            // The context is disposed right after loading, and the binder entity returned from it
            // is kept and used afterwards.
            using (var context = Context.Instance)
            {
                _binderEntity = context.GetBinder(_binderGuid);
            }

            // Period information depends on the binder just loaded, so this must follow the
            // GetBinder call.
            _binderPeriodTypeInfo = PeriodTypeInfo.Get(_binderEntity.PeriodSequenceType);

            GaldalinTrace.WriteLineWithContext("Before InitializeComponent()", 0);
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            GaldalinTrace.WriteLineWithContext("After InitializeComponent()", 0);

            // Set only after InitializeComponent returns, so it marks that the designer controls
            // now exist.
            _componentsInitialized = true;

            // Each controller starts on its Undefined page, so no wizard page counts as selected
            // until navigation picks one.
            MainTab = new TabController<PageIndex_MainTab>(_mainTabControl, PageIndex_MainTab.Undefined);
            GaldalinTbTab = new TabController<PageIndex_GaldalinTbTab>(_galdalinTbTabControl, PageIndex_GaldalinTbTab.Undefined);
            ThirdPartyTab = new TabController<PageIndex_ThirdPartyTab>(_thirdPartyTabControl, PageIndex_ThirdPartyTab.Undefined);

            _trialBalanceConnection = new TrialBalanceLegacyConnection();

            // These helpers wrap the designer's tree and list view controls, so they can only be
            // created after InitializeComponent.
            _groupingsPage_engagementGroupingsTree = new EngagementGroupingsTree(_groupingsPage_EngagementGroupingsUltraTree);
            _groupingsPage_externalGroupingsListView = new ExternalGroupingsListView(_groupingsPage_ExternalGroupingsListViewControl);
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Backed by CachedImportSourceType; only this class can change it, through the private setter
    /// used by the constructor.
    /// </summary>
    internal ImportSourceType ImportSource
    {
        get
        { 
            try 
            { 
                return CachedImportSourceType;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
        private set
        {
            try
            {
                CachedImportSourceType = value;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
    }
    /// <summary>
    /// Public read and write access to CachedWorkpaperGuid.
    /// </summary>
    public WorkpaperGuid TrialBalanceImported
    {
        get
        {
            try 
            { 
                return CachedWorkpaperGuid;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
        set
        {
            try
            {
                CachedWorkpaperGuid = value;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
                throw;
            }
        }
    }

    /// <summary>
    /// Does nothing when the combo box is null or its text is empty; otherwise it updates
    /// _workpaperGuid, reconfigures the connection and reloads _trialBalanceEntity.
    /// </summary>
    private void SelectTrialBalanceEntity()
    {
        try
        {
            if (_inUse_EngagementTrialBalanceComboBox == null)
            {
                return;
            }
            // A single entry is selected automatically so its name appears in Text without user
            // action.
            if (_inUse_EngagementTrialBalanceComboBox.Items.Count == 1)
            {
                _inUse_EngagementTrialBalanceComboBox.SelectedIndex = 0;
            }

            var trialBalanceName = _inUse_EngagementTrialBalanceComboBox.Text;

            if (!string.IsNullOrEmpty(trialBalanceName))
            {
                var workpaperGuid = GetWorkpaperGuidFromTrialBalanceName(trialBalanceName);
                // Switching to a different trial balance clears all three groupings radio buttons,
                // so a choice made for the previous one does not carry over.
                if (_workpaperGuid != workpaperGuid)
                {
                    _groupingsPage_ConvertAllRadioButton.Checked = false;
                    _groupingsPage_ConvertAllAndMapRadioButton.Checked = false;
                    _groupingsPage_MapToOneRadioButton.Checked = false;
                }
                // An invalid GUID from the name lookup falls back to the binder's first trial
                // balance.
                _workpaperGuid = workpaperGuid.IsValid ? workpaperGuid : _binderGuid.GetFirstTrialBalance();
                // The connection is pointed at the chosen workpaper before the entity for that
                // same workpaper is loaded.
                _trialBalanceConnection.Configure(_binderGuid, _workpaperGuid);
                using (var context = Context.Instance)
                {
                    _trialBalanceEntity = context.GetTrialBalance(_binderGuid, _workpaperGuid);
                }
            }
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// Resolves the name through the binder loaded in the constructor and returns that trial
    /// balance's WorkpaperGuid.
    /// </summary>
    private WorkpaperGuid GetWorkpaperGuidFromTrialBalanceName(string trialBalanceName)
    {
        try
        {
            return _binderEntity.GetTrialBalance(trialBalanceName).WorkpaperGuid;
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }
    #endregion

    #region Events

    /// <summary>
    /// A code of 0 means there is no topic, so no help is opened.
    /// </summary>
    private void InvokeHelp()
    {
        try
        {
            var helpContextCode = GetHelpContextCode();

            if (helpContextCode != 0)
            {
                Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, helpContextCode);
            }
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// The import source page maps to 363 whatever the source; every other page maps by source and
    /// page, and an unmatched pair gives 0. For example, SyvoFenTrialBalance on GroupingsPage_2
    /// gives 553, while CarryForwardWizard on any main page other than the two listed gives 0.
    /// </summary>
    private int GetHelpContextCode()
    {
        try
        {
            // The ! assumes the constructor has already created MainTab.
            if (MainTab!.SelectedPageIndex == PageIndex_MainTab.ImportSourcePage_0)
            {
                return 363;
            }

            switch (ImportSource)
            {
                case ImportSourceType.WizardModel:
                    return 99;

                case ImportSourceType.CarryForwardWizard:
                    // The carry-forward source picks its topic from main-tab pages, while the
                    // GaldalinTb and third-party sources use their own tab controllers.
                    switch (MainTab.SelectedPageIndex)
                    {
                        case PageIndex_MainTab.SyvofenPage_1_Hidden:
                            return 354;

                        case PageIndex_MainTab.AccountsPage_4:
                            return 355;
                    }
                    break;

                case ImportSourceType.GaldalinTb:
                // Only the first GaldalinTb page has a topic; other pages of that tab return 0.
                var pageIndexGaldalinTb = GaldalinTbTab!.SelectedPageIndex;
                switch (pageIndexGaldalinTb)
                {
                    case PageIndex_GaldalinTbTab.GaldalinTbPage_1:
                        return 362;
                }
                break;

                case ImportSourceType.SyvoFenTrialBalance:
                    switch (ThirdPartyTab!.SelectedPageIndex)
                    {
                        case PageIndex_ThirdPartyTab.SyvofenPage_1:
                            return 552;

                        case PageIndex_ThirdPartyTab.GroupingsPage_2:
                            return 553;
                    }
                    break;

                case ImportSourceType.SyvoFenCsa:
                    // The CSA source shares the groupings page with the SyvoFen trial balance
                    // source but uses a different topic number for it.
                    switch (ThirdPartyTab!.SelectedPageIndex)
                    {
                        case PageIndex_ThirdPartyTab.CsaPage_6:
                            return 665;

                        case PageIndex_ThirdPartyTab.GroupingsPage_2:
                            return 666;
                    }
                    break;
            }

            // Reached by sources with no case, such as Undefined, and by pages not listed under
            // their source.
            return 0;
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// Ctrl+Tab is always consumed: focus moves to Next only if Next is enabled, and true is
    /// returned even when it is not, so base key handling never sees the combination.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        try
        {
            if (keyData == (Keys.Control | Keys.Tab))
            {
                if (_bottomPane_NextButton.Enabled)
                {
                    _bottomPane_NextButton.Select();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// Walks down through each nested ContainerControl's ActiveControl until it reaches a control
    /// that is not a container. A container whose ActiveControl is null ends the walk with null.
    /// </summary>
    private Control FindFocusedControl(Control control)
    {
        try
        {
            Control foundControl = control;
            ContainerControl containerControl;
            while (true)
            {
                containerControl = foundControl as ContainerControl;
                if (containerControl == null)
                {
                    break;
                }
                foundControl = containerControl.ActiveControl;
            }
            return foundControl;
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }
    
    #endregion

    #region Workpaper History, Grid, and Keyboard Events

    /// <summary>
    /// Localizer flags are tested in order, so Canada wins over Australia and Corp; each branch
    /// puts the same bitmap on all three wizard picture boxes.
    /// </summary>
    private void SetupFormGraphics()
    {
        try
        {
            // Set Appearance
            Icon = Infrastructure.GlobalResources.MainIcon;
            if (Localizer.IsCanada)
            {
                _importSourcePage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CA_bmp;
                _summaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CA_bmp;
                _galdalinTbSummaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CA_bmp;
            }
            else if (Localizer.IsEnglishAustralia)
            {
                _importSourcePage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_AU_bmp;
                _summaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_AU_bmp;
                _galdalinTbSummaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_AU_bmp;
            }
            else if (Localizer.IsCorpSystem)
            {
                _importSourcePage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CORP_bmp;
                _summaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CORP_bmp;
                _galdalinTbSummaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_CORP_bmp;
            }
            else
            {
                _importSourcePage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_bmp;
                _summaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_bmp;
                _galdalinTbSummaryPage_WizardGraphicPictureBox.BackgroundImage = Resources.bmpWIZARD_GRAPHIC_bmp;
            }

            // Uses _scaleFactor, so these images match the form's scaling only if ScaleControl has
            // already run.
            _groupingsPage_RightButton.Image = Resources.bmpSMALL_RIGHT_ARROW_BLACK_bmp.Scale(_scaleFactor);
            _groupingsPage_LeftButton.Image = Resources.bmpSMALL_LEFT_ARROW_BLACK_bmp.Scale(_scaleFactor);
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    /// <summary>
    /// Base scaling runs first, then the external groupings list view columns are scaled by the
    /// same factor. The factor is then stored, overwriting any earlier one rather than combining
    /// with it.
    /// </summary>
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
        try
        {
            base.ScaleControl(factor, specified);
            ScaleListViewColumns(_groupingsPage_ExternalGroupingsListViewControl, factor);
            _scaleFactor = factor;
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteLineWithContext(e.ToString(), 0);
            throw;
        }
    }

    #endregion
    #endregion
}
