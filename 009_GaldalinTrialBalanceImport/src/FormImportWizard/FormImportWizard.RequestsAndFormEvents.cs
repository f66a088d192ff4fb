/*
 * Turns the import wizard's control values into import requests for each source, reads the
 * accounts grid into a result object, and runs the GaldalinTb import. Each request builder fills
 * its fields from the page controls and from the rounding and tax controls that several pages
 * share. It then calls InitializeRequest to add the SQL computer name and trial balance GUID. The
 * form event handlers do one-time setup on load, pin the window to its loaded size, handle
 * Left/Right, Alt+T and Delete keys, and release the live editor and the Syvofen and CSA import
 * objects on close.
 */
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.AoConvert;
using Galdalin.TrialBalance.Import.Syvofen;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Names;
using Galdalin.TrialBalance.Import.GaldalinTb;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Import.Tabs;
using Galdalin.TrialBalance.Import.TextFileOrClipboard;
using Galdalin.TrialBalance.Import.Validators;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;





namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    partial class FormImportWizard
    {
        #region Lb Functions

        /// <summary>
        /// Captures the accounts grid as plain data: every row's cell values as strings, one column
        /// type per grid column, the balance columns, and the grouping list coordinates. The text
        /// file and clipboard request carries this result to the importer.
        /// </summary>
        private AccountsGridResult CreateAccountsGridResultFromForm()
        {

            // Create a List<string> to hold all grid's cell values
            var gridCellValues = new List<string[]>();
            // The cell values are collected inside the SuspendFor callback, so the list assigned
            // here is replaced by the one built there.
            _accountsPage_AccountsGrid.SuspendFor(g =>
            {
                gridCellValues = _accountsPage_AccountsGrid.Rows.Select(row => row.Cells.Cast<UltraGridCell>().Select(c => c.Value.ToString()).ToArray()).ToList();
            });

            // Column types keep the order of AccountsGridColumns, so position i here describes
            // column i in each row of gridCellValues.
            var columnTypes = AccountsGridColumns.Select(c => AccountsGridColumnTypeHelper.GetColumnTypeFromTag(c.Tag.ToString())).ToArray();

            // Builds a comma-terminated string from the balance columns' tags in grid index order;
            // for example, balance columns tagged 3 and 5 give "C3,C5," with a trailing comma.
            var balanceColumnList = AccountsGridColumns
                                                .Where(c => AccountsGridColumnTypeHelper.GetColumnTypeFromTag(c.Tag.ToString()) == AccountsGridColumnType.AccountBalance)
                                                .OrderBy(c => c.Index)
                                                .Aggregate(string.Empty, (current, c) => current + string.Format("C{0},", c.Tag));

            // IndexOf gives -1 when no column is typed as a balance column, and the importer
            // receives that -1 unchanged.
            var indexOfFirstBalanceColumn = columnTypes.ToList().IndexOf(AccountsGridColumnType.AccountBalance);

            var listGroupingColumnIdLocation = AccountsGridGroupingListCoordinates.GetAll(AccountsGridColumns).ToList();

            return new AccountsGridResult
            {
                ListGroupingColumnIdLocation = listGroupingColumnIdLocation,
                FundColumnIndex = AccountsPage_FundColumnIndex,
                GridCellValues = gridCellValues,
                ColumnTypes = columnTypes,
                BalanceColumnList = balanceColumnList,
                IndexOfFirstBalanceColumn = indexOfFirstBalanceColumn
            };
        }

        internal ITextFileOrClipboardImportResult CreateTextFileOrClipboardImportResultFromForm(ITextFileOrClipboardImportRequest request)
        {
            // The result only wraps the grid data already placed on the request; nothing else is
            // read from the form.
            return new TextFileOrClipboardImportResult(request.AccountsGridResult);
        }

        private IGaldalinTbImportResult ExecuteGaldalinTbImport()
        {
            // The live editor is loaded and the summary page selected before the import runs, so
            // the wizard shows its final page while the progress bar updates.
            LoadLiveEditor();

            GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.SummaryPage_5, false, false);
            try
            {
                using (new ScopeWaitCursor(this))
                {
                    // UpdateProgressBar is passed as the importer's progress callback; the finally
                    // block hides the bar again.
                    var importer = GaldalinTbImporter.Create(UpdateProgressBar);
                    var request = PopulateGaldalinTbImportRequestFromForm();
                    var result = CreateGaldalinTbImportResultFromForm();
                    // Execute fills the result object in place, which is why the result is created
                    // before the call and returned afterwards.
                    importer.Execute(request, result, _galdalinTbXml);

                    // Storing the result and setting TrialBalanceImported to the workpaper GUID
                    // happens only when Execute returns normally; an exception skips both, but the
                    // progress bar is still hidden.
                    _importResult = result;
                    TrialBalanceImported = _workpaperGuid;
                    return result;
                }
            }
            finally
            {
                _bottomPane_ProgressBar.Visible = false;
            }
        }

        private CsaImportRequest CreateCsaImportRequestFromForm()
        {
            var ir = new CsaImportRequest();
            InitializeRequest(ir);
            ir.CsaImportProxy = _csaImportProxy;
            ir.Append = _csaPage_AppendRadioButton.Checked;
            // When the balance type combo is disabled, an empty string is sent instead of its
            // text.
            ir.BalanceType = _csaPage_BalanceTypeComboBox.Enabled ? _csaPage_BalanceTypeComboBox.Text : string.Empty;
            ir.PriorPeriods = (int)_csaPage_PriorPeriodsNumericUpDown.Value;
            // Rounding needs a level other than the first combo entry and a chosen rounding
            // account. For example, RoundBy index 0 gives degree 0 and empty account fields,
            // whatever account is selected.
            bool roundingAllowed = _inUse_RoundByComboBox.SelectedIndex > 0 && _inUse_RoundingAccountComboBox.SelectedIndex != -1;
            ir.RoundingDegree = roundingAllowed ? GaldalinConvert.ToInt32(_inUse_RoundByComboBox.Text.Trim()) : 0;
            // The account combo text is expected as "id: description"; the part before the first
            // colon becomes the id and the part after it becomes the description, each trimmed.
            ir.RoundingAccountId = roundingAllowed ? _inUse_RoundingAccountComboBox.Text.Split(':')[0].Trim() : string.Empty;
            ir.RoundingAccountDescription = roundingAllowed ? _inUse_RoundingAccountComboBox.Text.Split(':')[1].Trim() : string.Empty;
            ir.MapFromExternalGroupingListIndex = _groupingsPage_ExternalGroupingListComboBox.SelectedIndex;
            ir.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
            // With either "convert all" option, every name in the external grouping list combo is
            // sent for conversion; otherwise the list is empty, not null.
            ir.ConvertNontaxGroupingLists = _groupingsPage_ConvertAllRadioButton.Checked || _groupingsPage_ConvertAllAndMapRadioButton.Checked ?
                                                _groupingsPage_ExternalGroupingListComboBox.Items.Cast<object>().Select(i => i.ToString()).ToList() :
                                                new List<string>();
            ir.ConvertTaxCodes = _inUse_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked;
            if (ir.ConvertTaxCodes)
            {
                // The enum values are the combo index plus one, so combo index 0 becomes enum
                // value 1; the vendor type is then looked up from that enum value.
                ir.TaxEntityType = (TaxType)(_inUse_TaxEntityComboBox.SelectedIndex + 1);
                ir.CsaTaxVendorIndex = (CsaTaxVendorIndex)(_inUse_TaxVendorComboBox.SelectedIndex + 1);
                ir.TaxVendorName = _inUse_TaxVendorComboBox.Text.Trim();
                ir.TaxVendorType = AoConvertLookups.GetTaxVendorType(ir.CsaTaxVendorIndex);
                // An empty tax year combo sends 0 rather than failing conversion.
                ir.TaxYear = !string.IsNullOrEmpty(_inUse_TaxYearComboBox.Text) ? GaldalinConvert.ToInt32(_inUse_TaxYearComboBox.Text) : 0;
            }
            return ir;
        }

        private SyvofenImportRequest CreateSyvofenImportRequestFromForm()
        {
            var ir = new SyvofenImportRequest();
            InitializeRequest(ir);

            ir.SyvofenImportProxy = _syvofenImportProxy;
            ir.Append = _syvofenPage_AppendRadioButton.Checked;
            ir.BalanceType = _syvofenPage_CurrentPeriodBalanceTypeComboBox.Enabled ? _syvofenPage_CurrentPeriodBalanceTypeComboBox.Text : string.Empty;
            // Unlike CSA, the periods come from stored page data rather than from a control, and
            // no prior-period count is sent.
            ir.StartPeriod = _syvofenPageData_StartPeriod;
            ir.FinalPeriod = _syvofenPageData_FinalPeriod;
            bool roundingAllowed = _inUse_RoundByComboBox.SelectedIndex > 0 && _inUse_RoundingAccountComboBox.SelectedIndex != -1;
            ir.RoundingDegree = roundingAllowed ? GaldalinConvert.ToInt32(_inUse_RoundByComboBox.Text.Trim()) : 0;
            ir.RoundingAccountId = roundingAllowed ? _inUse_RoundingAccountComboBox.Text.Split(':')[0].Trim() : string.Empty;
            ir.RoundingAccountDescription = roundingAllowed ? _inUse_RoundingAccountComboBox.Text.Split(':')[1].Trim() : string.Empty;
            ir.MapFromExternalGroupingListIndex = _groupingsPage_ExternalGroupingListComboBox.SelectedIndex;
            ir.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
            ir.ConvertTaxCodes = _inUse_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked;
            if (ir.ConvertTaxCodes)
            {
                ir.TaxEntityType = (TaxType)(_inUse_TaxEntityComboBox.SelectedIndex + 1);
                ir.SyvofenTaxVendorIndex = (SyvofenTaxVendorIndex)(_inUse_TaxVendorComboBox.SelectedIndex + 1);
                ir.TaxVendorName = _inUse_TaxVendorComboBox.Text.Trim();
                ir.TaxVendorType = AoConvertLookups.GetTaxVendorType(ir.SyvofenTaxVendorIndex);
                ir.TaxYear = !string.IsNullOrEmpty(_inUse_TaxYearComboBox.Text) ? GaldalinConvert.ToInt32(_inUse_TaxYearComboBox.Text) : 0;
                // The GIFI flag and grouping list name are set only when tax codes are converted;
                // otherwise they keep their defaults.
                ir.IsGifi = _syvofenPageData_ShowGifi;
                ir.GifiGroupingListName = _inUse_GifiCodeComboBox.Text;
            }
            return ir;
        }

        private ITextFileOrClipboardImportRequest CreateTextFileOrClipboardImportRequestFromForm()
        {
            // The import source is copied from the form, so this one request type covers both text
            // file and clipboard imports.
            var ir = new TextFileOrClipboardImportRequest();
            InitializeRequest(ir);
            ir.ImportSource = ImportSource;
            ir.AccountsGridResult = CreateAccountsGridResultFromForm();
            ir.Append = _accountsPage_AppendRadioButton.Checked;
            // Unlike the CSA and Syvofen requests, the text file and clipboard path reads the
            // rounding account from the accounts page combo, while the rounding level still comes
            // from the shared combo.
            bool roundingAllowed = _inUse_RoundByComboBox.SelectedIndex > 0 && _accountsPage_RoundingAccountComboBox.SelectedIndex != -1;
            ir.RoundingDegree = roundingAllowed ? GaldalinConvert.ToInt32(_inUse_RoundByComboBox.Text.Trim()) : 0;
            ir.RoundingAccountId = roundingAllowed ? _accountsPage_RoundingAccountComboBox.Text.Split(':')[0].Trim() : string.Empty;
            ir.RoundingAccountDescription = roundingAllowed ? _accountsPage_RoundingAccountComboBox.Text.Split(':')[1].Trim() : string.Empty;

            return ir;
        }

        private GaldalinTbImportRequest PopulateGaldalinTbImportRequestFromForm()
        {
            // Here the period, file and conversion fields are set in the initializer, and the
            // shared fields are added by InitializeRequest after it.
            var ir = new GaldalinTbImportRequest
            {
                LastPeriodDescription = _galdalinTbPageData_periods.Last().PeriodDescription,
                ClientFilePath = _galdalinTbPage_ClientFileNameTextBox.Text,
                Append = _galdalinTbPage_AppendRadioButton.Checked,
                StartWithPeriod = _binderPeriodTypeInfo.PeriodsPerYear - _galdalinTbPage_CurrentPeriodComboBox.SelectedIndex % _binderPeriodTypeInfo.PeriodsPerYear,
                index = _galdalinTbPage_CurrentPeriodComboBox.SelectedIndex,
                MaxPeriod = _galdalinTbPage_CurrentPeriodComboBox.Items.Count,
                PeriodTypeInfo = _binderPeriodTypeInfo,
                ConvertLeadsAndClassifications = _galdalinTbPage_ConvertLeadClassificationsCheckBox.CheckState == CheckState.Checked,
                ConvertTaxCodes = _galdalinTbPage_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked
            };

            InitializeRequest(ir);

            if (ir.ConvertTaxCodes)
            {
                ir.TaxVendorName = _galdalinTbPage_TaxVendorComboBox.Text;
                ir.TaxEntityType = (TaxType)(_inUse_TaxEntityComboBox.SelectedIndex + 1);
                // The tax year comes from stored engagement data, not from the shared tax year
                // combo the CSA and Syvofen requests read.
                ir.TaxYear = _galdalinTbPageData_engagementTaxYear;
                // The GaldalinTb vendor enum is offset by 5 from the combo index, so combo index 0
                // maps to enum value 5; reordering the combo items or the enum changes which
                // vendor is converted.
                var galdalinTbTaxVendorIndex = (GaldalinTbTaxVendorIndex)(_galdalinTbPage_TaxVendorComboBox.SelectedIndex + 5);
                ir.TaxVendorType = AoConvertLookups.GetTaxVendorType(galdalinTbTaxVendorIndex);
            }

            return ir;
        }

        private void InitializeRequest(BaseImportRequest ir)
        {
            // Every request builder calls this, so all requests carry the logged-on SQL computer
            // name and the current trial balance GUID.
            ir.SqlComputerName = CurrentUserEntity.LogonSqlComputerName;
            ir.TrialBalanceGuid = _trialBalanceEntity.TrialBalanceGuid;
        }

        ///<summary>Handles the form's Load event.</summary>
        private void Form_Load(object sender, EventArgs e)
        {
            // The flag is set in the finally block below, so setup runs at most once even if Load
            // fires again or setup throws.
            if (_setupCompleted)
            {
                return;
            }

            CancelButton = _bottomPane_CancelButton;
            using (new ScopeWaitCursor(this))
            {
                try
                {
                    using (var context = Context.Instance)
                    {
                        ClearTabStops();
                        LoadLocale();
                        // The size captured here is what Form_Resize restores on every later
                        // resize.
                        _initialWidth = Width;
                        _initialHeight = Height;
                        SetupFormGraphics();

                        _liveEditor = new TBLiveEditMgr();
                        _liveEditor.Initialize(_binderGuid, _workpaperGuid);
                        NavigateInitial();
                    }
                }
                finally
                {
                    // The finally block ends navigation and marks setup done even when
                    // initialization throws, so a failed setup is not retried on the next Load.
                    _setupCompleted = true;
                    EndNavigation();
                }
            }
        }

        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            InvokeHelp();
        }

        private void Form_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            switch (eventArgs.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                    {
                        // Left and Right are swallowed when a TabControl has focus, so the arrow
                        // keys cannot switch wizard tabs.
                        Control focusedControl = FindFocusedControl(this);
                        if (focusedControl is TabControl)
                        {
                            eventArgs.SuppressKeyPress = true;
                            return;
                        }
                        break;
                    }
                case Keys.T:
                    if (eventArgs.Alt && _bottomPane_NextButton.Enabled)
                    {
                        // Alt+T acts as Next only while Next is enabled, and never for the
                        // StandardTrialBalance or Csa sources.
                        if (ImportSource != ImportSourceType.StandardTrialBalance && ImportSource != ImportSourceType.Csa)
                        {
                            NextButton_Click(_bottomPane_NextButton, new EventArgs());
                        }
                    }
                    break;
                case Keys.Delete:
                    if (_csaPage_PriorPeriodsNumericUpDown.Focused)
                    {
                        // Delete on the prior periods spinner resets it to 0 and suppresses the
                        // key so it is not processed further.
                        _csaPage_PriorPeriodsNumericUpDown.Value = 0;
                        eventArgs.Handled = false;
                        eventArgs.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        private void Form_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Whatever form is active at this point is closed as well.
            if (Form.ActiveForm != null)
            {
                Form.ActiveForm.Close();
            }

            // The shared trial balance is unloaded and the reference cleared, so this runs at most
            // once per editor instance.
            if (_liveEditor != null)
            {
                _liveEditor.ProcessUnloadShareTB(_binderGuid, _workpaperGuid);
                _liveEditor = null;
            }

            // The Syvofen and CSA import objects are released on close whether or not an import
            // ran.
            ReleaseSyvofenImportObject();
            ReleaseCsaImportObject();
        }

        private void Form_Click(Object eventSender, EventArgs eventArgs)
        {
            // Clicking the form body dismisses any open column menu.
            UnloadColumnMenu();
        }

        private void Form_Resize(Object eventSender, EventArgs eventArgs)
        {
            // Resize events raised before the components are initialized are ignored, because the
            // initial size has not been captured yet.
            if (!_componentsInitialized)
            {
                return;
            }

            // Every later resize snaps the window back to its loaded size, which keeps the form at
            // a fixed size.
            Width = _initialWidth;
            Height = _initialHeight;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Reads the shared RoundBy combo, not an accounts page control. Indexes 1 to 4 map to
        /// Unit, Ten, Hundred and Thousand; index 0, no selection (-1) or any other index gives
        /// None, which matches the request builders treating index 0 as no rounding.
        /// </summary>
        public RoundingLevel RoundingLevel_AccountsPage
        {
            get
            {
                switch (_inUse_RoundByComboBox.SelectedIndex)
                {
                    case 1:
                        return RoundingLevel.Unit;

                    case 2:
                        return RoundingLevel.Ten;

                    case 3:
                        return RoundingLevel.Hundred;

                    case 4:
                        return RoundingLevel.Thousand;

                    default:
                        return RoundingLevel.None;
                }
            }
        }

        #endregion
    }
}
