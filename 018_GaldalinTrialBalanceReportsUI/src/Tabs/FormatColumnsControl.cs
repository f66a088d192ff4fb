/*
 * Lets the user pick which balance columns a trial balance report shows and in what order, and
 * define variance columns that compare two chosen columns by percent or by amount. SetupControl
 * loads the views, the available columns for the selected view and the journal entry types, then,
 * outside edit mode, fills the chosen list from a saved or default column set; the Load handler
 * then refreshes the chosen columns and renumbers variance IDs. The chosen columns live in
 * _formatInfo.ListSelectedColumns, which the caller shares, and variance candidates live in
 * _lstVarianceColumns. Grids and combo boxes see both lists through BindingSources that must be
 * refreshed after each change, and _selectedVariance names the row the variance editors write back
 * to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.UI.Properties;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    public partial class FormatColumnsControl : UserControl
    {
        #region | Declaration |

        /// <summary>
        /// Set by the constructor. When true, the chosen columns come from _formatInfo as given and
        /// are not reloaded by SelectDefaultColumns, and left-hand rows already chosen are greyed
        /// as soon as a view loads.
        /// </summary>
        private bool _EditMode = false;
        /// <summary>
        /// Shared with the caller. ListSelectedColumns is the ordered list behind the right-hand
        /// grid, and the binder dates, period sequence and report info feed each column's period
        /// text.
        /// </summary>
        private FormatColumnsInfo _formatInfo = null;
        private ReportsDAL _reportDAL = null;
        /// <summary>
        /// -1 here, then 0 once the constructor runs, and the real ID once SetupControl runs.
        /// SetupViews and SetupluJournalEntryType throw while it is still -1.
        /// </summary>
        private long _trialBalanceIntID = -1;
        /// <summary>
        /// View whose columns are listed on the left. It is stamped on each column added by the add
        /// buttons and on each new variance.
        /// </summary>
        private short _viewID = -1;
        /// <summary>
        /// Kind of variance the next CreateVariance builds: true for percent, false for amount.
        /// </summary>
        private bool _variancePercent = false;
        /// <summary>
        /// Flips on calls to cbxView_SelectedIndexChanged and decides which branch of that handler
        /// runs.
        /// </summary>
        private bool _isPropWindow = true;
        private string _trialBalanceGUID = string.Empty;

        private List<ViewListInfo> _lstViews = null;
        /// <summary>
        /// Columns of the current view shown on the left. Rows of balance type 102 are kept out of
        /// this list and hang off their referenced column instead.
        /// </summary>
        private List<BalanceTypePeriodMappingInfo> _lstAvailableColumns = null;
        /// <summary>
        /// Columns that may be picked as the two sides of a variance. Both variance combo boxes
        /// list this same list.
        /// </summary>
        private List<BalanceTypePeriodMappingInfo> _lstVarianceColumns = null;
        /// <summary>
        /// Balance type IDs read as journal entry types for the trial balance. Columns of these
        /// types never become variance candidates.
        /// </summary>
        private List<int> _lstluJournalEntryType = null;

        /// <summary>
        /// Each grid or combo box has its own BindingSource over a plain list, which raises no
        /// change notifications. After a list changes, either ResetBindings is called or the field
        /// is set to null so the next update rebinds and redoes the column setup.
        /// </summary>
        private BindingSource _bindAvailableColumns = null;
        private BindingSource _bindSelectedColumns = null;
        private BindingSource _bindVarianceColumn1 = null;
        private BindingSource _bindVarianceColumn2 = null;
        private BindingSource _bindViewList = null;

        /// <summary>
        /// Column row the variance editors write into. Null means no row is being edited; the
        /// threshold boxes then swallow keystrokes and the change handlers write nothing.
        /// </summary>
        private SelectedColumnInfo _selectedVariance = null;
        /// <summary>
        /// Abbreviation and name captured when a cell is entered, so that CellEndEdit can put them
        /// back when an edit duplicates another column.
        /// </summary>
        private string _selectVarAbbrev = string.Empty;
        private string _selectVarName = string.Empty;
        /// <summary>
        /// Decimal separator of the current culture. FilterVarianceThreshold keeps only digits and
        /// this character.
        /// </summary>
        private readonly string _decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        private readonly string _groupSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;

        /// <summary>
        /// Floor for variance mapping IDs. New and renumbered variances take IDs above it, so with
        /// the counter at its start value the first one gets 30001.
        /// </summary>
        private const short LowestMaxVariance = 30000;
        /// <summary>
        /// Highest variance ID handed out so far. Every new variance increments it first and then
        /// uses the result, so IDs are not reused within one session of the control.
        /// </summary>
        private short _maxVarianceID = LowestMaxVariance;

        /// <summary>
        /// Positions of the Name and Abbrev columns in dtgvColumnOrder as read by the cell edit
        /// handlers. They depend on the order in which the grid generated its columns from the
        /// bound type.
        /// </summary>
        private const int TRIAL_BALANCE_COLUMN_NAME_INDEX = 1;
        private const int TRIAL_BALANCE_COLUMN_ABBREV_INDEX = 2;

        /// <summary>
        /// When true, EnableVariance keeps both new-variance buttons disabled, however many
        /// candidates exist.
        /// </summary>
        public bool isCombineFunds;

        /// <summary>
        /// Raised by EnableVariance with a boxed bool as sender, true when the order grid holds a
        /// variance row, and with null event args.
        /// </summary>
        public event EventHandler EventEnableVaraince;

        /// <summary>
        /// Abbreviation, name and ID prepared by the new-variance buttons and consumed by
        /// CreateVariance.
        /// </summary>
        private string _newVarianceName = string.Empty;
        private string _newVarianceAbbrev = string.Empty;
        private short _newVarianceID;

        #endregion

        /// <summary>
        /// Balance type ID that marks a variance column. Saved rows with a higher type are skipped,
        /// and type 102 marks rows that refer to another column.
        /// </summary>
        public const int Variance = 101;

        #region | Constructor |

        public FormatColumnsControl(FormatColumnsInfo formatInfo, ReportsDAL reportDAL, bool bEditMode)
        {
            // The designer must build the controls first, because InitializeControls disables
            // buttons on them. The lists start empty and are only filled once SetupControl runs.
            this.InitializeComponent();

            _EditMode = bEditMode;
            _formatInfo = formatInfo;
            _reportDAL = reportDAL;
            _trialBalanceIntID = 0;
            _lstViews = new List<ViewListInfo>();
            _lstAvailableColumns = new List<BalanceTypePeriodMappingInfo>();
            _lstVarianceColumns = new List<BalanceTypePeriodMappingInfo>();
            _lstluJournalEntryType = new List<int>();

            this.InitializeControls();
        }

        #endregion

        #region | Class Private Method(s) |

        private void InitializeControls()
        {
            try
            {
                // Both new-variance buttons and the delete button start disabled. EnableVariance
                // turns the new buttons on later, once two or more candidates exist.
                btnVarPNew.Enabled = false;
                btnVarDNew.Enabled = false;
                btnVarDelete.Enabled = false;
            }
            catch (Exception ex)
            {
                // As in the other private helpers, the error is traced and rethrown, so a caller's
                // own handler decides what the user sees.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the left grid for one view. It reads the view's mapping rows and turns each
        /// into a BalanceTypePeriodMappingInfo, then links type-102 rows to the column they
        /// reference. Finally it rebinds the grid, hides the bookkeeping properties and, in edit
        /// mode, greys the rows that are already chosen.
        /// </summary>
        private void SetupAvailableColumns(short viewIntID)
        {
            try
            {
                if (_trialBalanceIntID == -1)
                {

                }
                else
                {
                    GaldalinTrace.WriteLine(string.Concat("SetupAvailableColumns for TrialBalanceIntID : ", Convert.ToString(_trialBalanceIntID)));
                    // Passes 0 as the second argument, as the Load handler's single-row lookup
                    // also does.
                    var availColumns = _reportDAL.GetBalanceTypePeriodMapping(_trialBalanceIntID, 0, viewIntID);

                    BalanceTypePeriodMappingInfo availableColumn = null;
                    string errorMsg = string.Empty;
                    List<BalanceTypePeriodMappingInfo> wpRefColumns = new List<BalanceTypePeriodMappingInfo>();

                    // Cleared first, so switching views never mixes columns from two views.
                    _lstAvailableColumns.Clear();
                    foreach (DataRow dr in availColumns.Rows)
                    {
                        var balanceType = Convert.ToDateTime(_formatInfo.BinderYEdate);
                        var balanceType1 = Convert.ToDateTime(_formatInfo.BinderSTdate);
                        var periodseq = _formatInfo.PeriodSeq;
                        DateTime prvPeriod = DateTime.MinValue;
                        // A row with a prior period number shows the date that
                        // UserColumn.CalculatePeriodDate computes from the trial balance, its
                        // type, the balance type, that number and the binder. A row without one
                        // shows the binder year-end date.
                        if (dr["PriorPeriodNo"] != DBNull.Value)
                        {
                            // int.Parse on the cell's text throws for text that is not a whole
                            // number; the catch below traces and rethrows it.
                            int priorPeriodNo = int.Parse(dr["PriorPeriodNo"].ToString());
                            prvPeriod = Convert.ToDateTime(
                                UserColumn.CalculatePeriodDate(_trialBalanceIntID,
                                                               (WorkpaperTypeInFund)
                                                               _formatInfo.ReportInfo.ReportGroup.TrialBalanceTypeIntID,
                                                               Convert.ToInt16(dr["BalanceTypeIntID"]),
                                                               priorPeriodNo,
                                                               _formatInfo.ReportInfo.BinderID));
                        }

                        // ReferencedMappingIntID and PriorPeriodNo fall back to 0 when the
                        // database value is null, so 0 means none in the linking loop below.
                        availableColumn = new BalanceTypePeriodMappingInfo
                        {
                            Abbrev = dr["Abbreviation"].ToString(),
                            Period = dr["PriorPeriodNo"] != DBNull.Value ? prvPeriod.ToShortDateString() : _formatInfo.BinderYEdate,
                            Name = dr["Description"].ToString(),
                            BalanceTypePeriodMappingIntID = Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]),
                            BalanceTypeIntID = Convert.ToInt16(dr["BalanceTypeIntID"]),
                            Formula = dr["Formula"].ToString(),
                            ReferencedMappingIntID = dr["ReferencedMappingIntID"] != DBNull.Value ? Convert.ToInt16(dr["ReferencedMappingIntID"]) : (short)0,
                            Sequence = Convert.ToInt16(dr["Sequence"]),
                            PriorPeriodNo = dr["PriorPeriodNo"] != DBNull.Value ? Convert.ToInt16(dr["PriorPeriodNo"]) : (short)0,
                        };

                        // Rows of balance type 102 are held back and not listed on their own.
                        if (availableColumn.BalanceTypeIntID == 102)
                        {
                            wpRefColumns.Add(availableColumn);
                        }
                        else
                        {
                            _lstAvailableColumns.Add(availableColumn);
                        }
                    }
                    // A second pass lets a reference row find its target wherever that target
                    // appeared in the result. Formula "1" attaches it as the left reference and
                    // "2" as the right. Any other formula, a 0 reference or a target outside this
                    // view drops it, and a later row with the same target and formula replaces an
                    // earlier one.
                    foreach (var wpRefColumn in wpRefColumns)
                    {
                        if (wpRefColumn.ReferencedMappingIntID != 0)
                        {
                            var referencedColumn =
                                _lstAvailableColumns.FirstOrDefault(
                                    pred => pred.BalanceTypePeriodMappingIntID == wpRefColumn.ReferencedMappingIntID);
                            if (referencedColumn != null)
                            {
                                if (wpRefColumn.Formula == "1")
                                {
                                    referencedColumn.LeftWpRefInfo = wpRefColumn;
                                }
                                else if (wpRefColumn.Formula == "2")
                                {
                                    referencedColumn.RightWpRefInfo = wpRefColumn;
                                }
                            }
                        }
                    }

                    // Detaching the source and clearing the rows before rebinding lets the grid
                    // generate its columns afresh for the new list.
                    this.dtgvColumnSetup.DataSource = null;
                    this.dtgvColumnSetup.Rows.Clear();

                    _bindAvailableColumns = new BindingSource();
                    _bindAvailableColumns.DataSource = this._lstAvailableColumns;
                    this.dtgvColumnSetup.DataSource = _bindAvailableColumns;
                    this.dtgvColumnSetup.RowHeadersVisible = false;
                    // AutoGenerateColumns was still at its default when DataSource was assigned
                    // above, so the property columns already exist for the name lookups below.
                    // Every name used here must match a generated column.
                    this.dtgvColumnSetup.AutoGenerateColumns = false;
                    this.dtgvColumnSetup.AllowUserToAddRows = false;

                    this.dtgvColumnSetup.Columns["Name"].Visible = false;
                    this.dtgvColumnSetup.Columns["BalanceTypePeriodMappingIntID"].Visible = false;
                    this.dtgvColumnSetup.Columns["BalanceTypeIntID"].Visible = false;
                    this.dtgvColumnSetup.Columns["Formula"].Visible = false;
                    this.dtgvColumnSetup.Columns["LeftWpRefInfo"].Visible = false;
                    this.dtgvColumnSetup.Columns["RightWpRefInfo"].Visible = false;
                    this.dtgvColumnSetup.Columns["ReferencedMappingIntID"].Visible = false;
                    this.dtgvColumnSetup.Columns["IsVariance"].Visible = false;
                    this.dtgvColumnSetup.Columns["VarianceAbsolute"].Visible = false;
                    this.dtgvColumnSetup.Columns["VariancePercent"].Visible = false;
                    this.dtgvColumnSetup.Columns["VariancePT"].Visible = false;
                    this.dtgvColumnSetup.Columns["VarianceDT"].Visible = false;
                    this.dtgvColumnSetup.Columns["VarianceColumn1"].Visible = false;
                    this.dtgvColumnSetup.Columns["VarianceColumn2"].Visible = false;
                    this.dtgvColumnSetup.Columns["Sequence"].Visible = false;
                    this.dtgvColumnSetup.Columns["PriorPeriodNo"].Visible = false;

                    this.dtgvColumnSetup.Columns["Abbrev"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    this.dtgvColumnSetup.Columns["Period"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    this.dtgvColumnSetup.ScrollBars = ScrollBars.Both;
                    this.dtgvColumnSetup.AllowUserToResizeColumns = true;
                    // The last generated column takes up the remaining width.
                    this.dtgvColumnSetup.Columns[this.dtgvColumnSetup.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    //auto highlight on selection on chosen columns layout.
                    if (this._EditMode)
                    {
                        // In edit mode the chosen columns are already bound on the right, so the
                        // matching left rows are greyed to show they are taken. A grey fore colour
                        // is also how the add handlers count what is left to add.
                        foreach (DataGridViewRow orderRow in this.dtgvColumnOrder.Rows)
                        {
                            var info = orderRow.DataBoundItem;

                            // Rows are matched by mapping ID. Equals compares the boxed cell
                            // values, so both cells must hold the same numeric type for a match.
                            DataGridViewRow selectedRow = (from DataGridViewRow param in this.dtgvColumnSetup.Rows
                                                           where param.Cells["BalanceTypePeriodMappingIntID"].Value.Equals(orderRow.Cells["BalanceTypePeriodMappingIntID"].Value)
                                                           select param).FirstOrDefault();
                            if (selectedRow != null)
                            {
                                selectedRow.DefaultCellStyle.ForeColor = Color.LightGray;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void SetupViews(string viewIntId = "")
        {
            // Reloads the view list for the trial balance and then selects a view. It picks the
            // view given by viewIntId when that is not blank, and that value also becomes
            // _formatInfo.ViewIntID. Otherwise it picks the view already in _formatInfo, otherwise
            // the first view, otherwise none. Setting SelectedIndex can raise
            // cbxView_SelectedIndexChanged, which loads the available columns.
            if (_trialBalanceIntID == -1)
            {
                throw new Exception("ERROR : SetupViews - Invalid TrialBalanceIntID");
            }

            try
            {
                GaldalinTrace.WriteLine(string.Concat("SetupViews for TrialBalanceIntID : ", Convert.ToString(_trialBalanceIntID)));
                var lstViews = _reportDAL.GetViewList(_trialBalanceIntID);

                ViewListInfo view = null;

                _lstViews.Clear();

                foreach (DataRow dr in lstViews.Rows)
                {
                    view = new ViewListInfo
                    {
                        Name = dr["Name"].ToString(),
                        ViewIntID = Convert.ToInt16(dr["ViewIntID"])
                    };

                    _lstViews.Add(view);
                }
                // The combo box is bound only once. Later calls just refresh that binding, which
                // works because _lstViews is cleared and refilled in place.
                if (_bindViewList == null)
                {
                    _bindViewList = new BindingSource();
                    _bindViewList.DataSource = this._lstViews;
                    this.cbxView.DataSource = _bindViewList;
                    this.cbxView.ValueMember = "ViewIntID";
                    this.cbxView.DisplayMember = "Name";
                }
                else
                {
                    _bindViewList.ResetBindings(false);
                }

                if (!string.IsNullOrWhiteSpace(viewIntId))
                {
                    // short.Parse throws for text that is not a whole number in short range; the
                    // exception is traced and rethrown.
                    _formatInfo.ViewIntID = short.Parse(viewIntId);
                }

                // No match leaves selectedView null, which sends the code to the first view or to
                // no selection.
                var selectedView = _lstViews.FirstOrDefault(param => param.ViewIntID == _formatInfo.ViewIntID);

                if (selectedView != null)
                {
                    // The index is looked up by name, so when two views share a name the first of
                    // them is selected.
                    this.cbxView.SelectedIndex = _lstViews.FindIndex(param => param.Name.Equals(selectedView.Name));
                }
                else
                {
                    // An empty view list ends with no selection, and the left grid then keeps
                    // whatever it showed before.
                    if (this.cbxView.Items.Count > 0)
                    {
                        this.cbxView.SelectedIndex = 0;
                    }
                    else
                    {
                        this.cbxView.SelectedIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void SetupluJournalEntryType()
        {
            // Collects the journal entry type IDs for the trial balance. This must run before any
            // columns are added, because both add paths consult the list to keep those types out
            // of the variance candidates.
            if (_trialBalanceIntID == -1)
            {
                throw new Exception("ERROR : SetupluJournalEntryType - Invalid TrialBalanceIntID");
            }

            try
            {
                GaldalinTrace.WriteLine(string.Concat("SetupluJournalEntryType for TrialBalanceIntID : ", Convert.ToString(_trialBalanceIntID)));

                _lstluJournalEntryType.Clear();

                var ljet = _reportDAL.GetluJournalEntryType(_trialBalanceIntID);

                foreach (DataRow dr in ljet.Rows)
                {
                    _lstluJournalEntryType.Add(Convert.ToInt32(dr["JournalEntryTypeIntID"]));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the chosen columns with the trial balance's saved column set, or with the
        /// default set when nothing is saved. It then greys the matching left rows and rebuilds the
        /// right grid and the variance combo boxes.
        /// </summary>
        private void SelectDefaultColumns()
        {
            try
            {
                this._formatInfo.ListSelectedColumns.Clear();
                this._lstVarianceColumns.Clear();

                // Get saved columns set
                DataTable columns = _reportDAL.GetSavedColumnsSet(_trialBalanceIntID);
                // Any saved row at all means the saved set is used; the default set is only a
                // fallback for a trial balance with nothing saved.
                if (columns.Rows.Count > 0)
                {
                    GetSavedColumnsSet(columns);
                }
                else // Add default columns
                {
                    this.AddDefaultColumns();
                }
                // The method called above has already rebound the right grid, so its rows reflect
                // the new list by this point.
                foreach (DataGridViewRow orderRow in this.dtgvColumnOrder.Rows)
                {
                    var info = orderRow.DataBoundItem;

                    DataGridViewRow selectedRow = (from DataGridViewRow r in this.dtgvColumnSetup.Rows
                                                   where r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals(orderRow.Cells["BalanceTypePeriodMappingIntID"].Value)
                                                   select r).FirstOrDefault();
                    if (selectedRow != null)
                    {
                        selectedRow.DefaultCellStyle.ForeColor = Color.LightGray;
                    }
                }

                // Nulling the binding forces UpdateSelectedColumns to rebind and reapply column
                // visibility instead of only refreshing.
                _bindSelectedColumns = null;
                UpdateSelectedColumns();
                UpdateVarianceControls();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void AddDefaultColumns()
        {
            // Builds the default chosen columns from the rows that GetDefaultColumns returns for
            // the fixed list text below. Each period is computed the same way as in
            // SetupAvailableColumns.
            try
            {
                this._formatInfo.ListSelectedColumns.Clear();
                this._lstVarianceColumns.Clear();

                BalanceTypePeriodMappingInfo selectedColumn;

                const string defaultColumns = "(3,4,5)";
                foreach (DataRow dr in _reportDAL.GetDefaultColumns(_trialBalanceIntID, defaultColumns).Rows)
                {
                    var balanceType = Convert.ToDateTime(_formatInfo.BinderYEdate);
                    var balanceType1 = Convert.ToDateTime(_formatInfo.BinderSTdate);
                    var periodseq = _formatInfo.PeriodSeq;
                    DateTime prvPeriod = DateTime.MinValue;

                    if (dr["PriorPeriodNo"] != DBNull.Value)
                    {
                        int priorPeriodNo = int.Parse(dr["PriorPeriodNo"].ToString());
                        prvPeriod = Convert.ToDateTime(UserColumn.CalculatePeriodDate(
                            _trialBalanceIntID,
                            (WorkpaperTypeInFund)_formatInfo.ReportInfo.ReportGroup.TrialBalanceTypeIntID,
                            Convert.ToInt16(dr["BalanceTypeIntID"]),
                            priorPeriodNo,
                            _formatInfo.ReportInfo.BinderID));
                    }

                    // Unlike the available-column rows, Sequence is not read here and stays at its
                    // default value.
                    selectedColumn = new BalanceTypePeriodMappingInfo
                                     {
                                         Abbrev = dr["Abbreviation"].ToString(),
                                         Period = dr["PriorPeriodNo"] != DBNull.Value ? prvPeriod.ToShortDateString() : _formatInfo.BinderYEdate,
                                         Name = dr["Description"].ToString(),
                                         BalanceTypePeriodMappingIntID = Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]),
                                         BalanceTypeIntID = Convert.ToInt16(dr["BalanceTypeIntID"]),
                                         Formula = dr["Formula"].ToString(),
                                         ReferencedMappingIntID = dr["ReferencedMappingIntID"] != DBNull.Value ? Convert.ToInt16(dr["ReferencedMappingIntID"]) : (short)0,
                                         PriorPeriodNo = dr["PriorPeriodNo"] != DBNull.Value ? Convert.ToInt16(dr["PriorPeriodNo"]) : (short)0
                                     };

                    // AddToDefaultColumns skips a mapping ID that is already chosen and records
                    // the variance candidates.
                    AddToDefaultColumns(selectedColumn);
                }

                _bindSelectedColumns = null;
                UpdateSelectedColumns();
                UpdateVarianceControls();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void GetSavedColumnsSet(DataTable columns)
        {
            // Turns saved column rows into chosen columns in their saved order. Rows with a
            // balance type above 101 are ignored. Type 101 rows are parsed as variances, with the
            // parser chosen by whether Formula contains "function". All other rows are looked up
            // among all mapping types and dropped when not found.
            try
            {
                // Loaded once for the whole set, so each non-variance row costs a list lookup
                // instead of a query.
                List<BalanceTypePeriodMappingInfo> allBalancePeriodTypes = GetAllBalancePeriodTypes();

                this._formatInfo.ListSelectedColumns.Clear();
                this._lstVarianceColumns.Clear();

                foreach (DataRow columnRow in columns.Rows)
                {
                    if (Convert.ToInt16(columnRow["BalanceTypeIntID"]) <= Variance)
                    {
                        SelectedColumnInfo selectedColumn;
                        if (Convert.ToInt16(columnRow["BalanceTypeIntID"]) == Variance)
                        {
                            // If columnRow["Formula"] contains function as the new engine
                            if (columnRow["Formula"].ToString().Contains("function"))
                            {
                                selectedColumn = GetVarianceColumnInfoFromNewEngine(columnRow);
                            }
                            else
                            {
                                selectedColumn = GetVarianceColumnInfoFromOldEngine(columnRow);
                            }
                        }
                        else
                        {
                            selectedColumn = GetNonVarianceColumnInfo(columnRow, allBalancePeriodTypes);
                        }

                        // A null result marks a saved column whose mapping no longer exists; it is
                        // left out without a message.
                        if (selectedColumn != null)
                        {
                            this.AddToDefaultColumns(selectedColumn);
                        }
                    }
                }

                _bindSelectedColumns = null;
                UpdateSelectedColumns();
                UpdateVarianceControls();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private List<BalanceTypePeriodMappingInfo> GetAllBalancePeriodTypes()
        {
            // Reads every mapping type of the trial balance, not just the current view's. Each
            // period is computed the same way as for the available columns, so the chosen rows
            // show the same dates.
            List<BalanceTypePeriodMappingInfo> allBalancePeriodTypes =
                (from DataRow dr in this._reportDAL.GetBalanceTypePeriodMapping(_trialBalanceIntID).Rows
                 select new BalanceTypePeriodMappingInfo
                            {
                                BalanceTypePeriodMappingIntID = Convert.ToInt16(dr["BalanceTypePeriodMappingIntID"]),
                                BalanceTypeIntID = Convert.ToInt16(dr["BalanceTypeIntID"]),
                                Abbrev = dr["Abbreviation"].ToString(),
                                ReferencedMappingIntID = dr["ReferencedMappingIntID"] != DBNull.Value ? Convert.ToInt16(dr["ReferencedMappingIntID"]) : (short)0,
                                PriorPeriodNo = dr["PriorPeriodNo"] != DBNull.Value ? Convert.ToInt16(dr["PriorPeriodNo"]) : (short)0,
                                Period = dr["PriorPeriodNo"] != DBNull.Value ? Convert.ToDateTime(UserColumn.CalculatePeriodDate(_trialBalanceIntID,
                                                                                      (WorkpaperTypeInFund)_formatInfo.ReportInfo.ReportGroup.TrialBalanceTypeIntID,
                                                                                      Convert.ToInt16(dr["BalanceTypeIntID"]),
                                                                                      Convert.ToInt16(dr["PriorPeriodNo"]), _formatInfo.ReportInfo.BinderID)).ToShortDateString() : _formatInfo.BinderYEdate,
                                Name = dr["Description"].ToString(),
                                Formula = dr["Formula"].ToString()
                            }).ToList();

            // Only type-102 rows whose formula is "1" or "2" can become references.
            List<BalanceTypePeriodMappingInfo> wpRefPeriodTypes = (from bpt in allBalancePeriodTypes
                                                                   where bpt.BalanceTypeIntID == 102
                                                                   && (bpt.Formula == "1" || bpt.Formula == "2")
                                                                   select bpt).ToList();

            // As in SetupAvailableColumns, each column gets the left and right references whose
            // ReferencedMappingIntID points to it.
            foreach (BalanceTypePeriodMappingInfo balancePeriodType in allBalancePeriodTypes)
            {
                // A column with no matching reference gets null. When several rows match, the
                // first one wins.
                balancePeriodType.LeftWpRefInfo = wpRefPeriodTypes.FirstOrDefault(bpt => bpt.Formula == "1" && bpt.ReferencedMappingIntID == balancePeriodType.BalanceTypePeriodMappingIntID);
                balancePeriodType.RightWpRefInfo = wpRefPeriodTypes.FirstOrDefault(bpt => bpt.Formula == "2" && bpt.ReferencedMappingIntID == balancePeriodType.BalanceTypePeriodMappingIntID);
            }

            return allBalancePeriodTypes;
        }

        private SelectedColumnInfo GetVarianceColumnInfoFromNewEngine(DataRow varianceColumnRow)
        {
            // Parses a saved variance formula of the newer form. It drops the first nine
            // characters and trims any trailing ')'. The leading keyword then sets the kind: PDIFF
            // is percent, APDIFF is absolute percent, DDIFF is amount, and anything else is
            // absolute amount. The keyword and the character after it are cut: 6 characters for a
            // five-letter keyword, 7 for a six-letter one.
            var selectedColumn = new SelectedColumnInfo();

            string varianceFormula = varianceColumnRow["Formula"].ToString();
            varianceFormula = varianceFormula.Substring(9).TrimEnd(new[] { ')' });

            if (varianceFormula.Trim().ToUpper().StartsWith("PDIFF"))
            {
                varianceFormula = varianceFormula.Substring(6);
                selectedColumn.VariancePercent = true;
                selectedColumn.VarianceAbsolute = CheckState.Unchecked;
            }
            else if (varianceFormula.Trim().ToUpper().StartsWith("APDIFF"))
            {
                varianceFormula = varianceFormula.Substring(7);
                selectedColumn.VariancePercent = true;
                selectedColumn.VarianceAbsolute = CheckState.Checked;
            }
            else if (varianceFormula.Trim().ToUpper().StartsWith("DDIFF"))
            {
                varianceFormula = varianceFormula.Substring(6);
                selectedColumn.VariancePercent = false;
                selectedColumn.VarianceAbsolute = CheckState.Unchecked;
            }
            else
            {
                varianceFormula = varianceFormula.Substring(7);
                selectedColumn.VariancePercent = false;
                selectedColumn.VarianceAbsolute = CheckState.Checked;
            }
            // After conversion the parameters are separated by "<>": first column, second column,
            // then threshold. In a column part the braces are trimmed and only the number before
            // any dash is kept, so "{12-3}" gives 12 and "{15}" gives 15.
            varianceFormula = CommonFunctions.ConvertOldParameterString(varianceFormula);
            var columnParameters = Regex.Split(varianceFormula, "<>");

            var idx = columnParameters[0].TrimStart(new[] { '{' });
            idx = idx.TrimEnd(new[] { '}' });
            if (idx.Contains("-"))
            {
                selectedColumn.VarianceColumn1 = Convert.ToInt16(idx.Split(new[] { '-' })[0].Trim());
            }
            else
            {
                selectedColumn.VarianceColumn1 = Convert.ToInt16(idx);
            }

            idx = columnParameters[1].TrimStart(new[] { '{' });
            idx = idx.TrimEnd(new[] { '}' });
            if (idx.Contains("-"))
            {
                selectedColumn.VarianceColumn2 = Convert.ToInt16(idx.Split(new[] {'-'})[0].Trim());
            }
            else
            {
                selectedColumn.VarianceColumn2 = Convert.ToInt16(idx);
            }
            // A percent threshold is stored as a fraction and shown as a percentage, so 0.125
            // becomes 12.50; text that does not parse leaves it empty. An amount threshold keeps
            // its text as is.
            if (selectedColumn.VariancePercent)
            {
                decimal percentValue;

                if (decimal.TryParse(columnParameters[2], out percentValue))
                {
                    selectedColumn.VariancePT = Math.Round((percentValue * 100), 2).ToString();
                }
                else
                {
                    selectedColumn.VariancePT = string.Empty;
                }
            }
            else
            {
                selectedColumn.VarianceDT = columnParameters[2];
            }

            // The saved mapping ID is kept, so the Load handler's renumbering only touches
            // variance IDs below LowestMaxVariance.
            selectedColumn.BalanceTypePeriodMappingIntID = Convert.ToInt16(varianceColumnRow["BalanceTypePeriodMappingIntID"]);
            selectedColumn.IsVariance = true;
            selectedColumn.Period = _formatInfo.BinderYEdate;
            selectedColumn.Abbrev = varianceColumnRow["Abbreviation"].ToString();
            selectedColumn.Name = varianceColumnRow["Description"].ToString();
            selectedColumn.BalanceTypeIntID = Convert.ToInt16(varianceColumnRow["BalanceTypeIntID"]);
            return selectedColumn;
        }

        private SelectedColumnInfo GetVarianceColumnInfoFromOldEngine(DataRow varianceColumnRow)
        {
            // Parses an older variance formula such as PDIFF(12,15) and gives the variance a fresh
            // ID. Replace removes the keyword, the parentheses are trimmed, and the two
            // comma-separated values become the compared mapping IDs, so PDIFF(12,15) gives 12 and
            // 15. The name and abbreviation are generated from the new ID, not taken from the
            // saved row. This guard raises the counter to the stored maximum only while the
            // counter is below the floor.
            if (_maxVarianceID < LowestMaxVariance)
            {
                _maxVarianceID = Math.Max(LowestMaxVariance,
                                          _reportDAL.GetMaxBalanceTypePeriodMappingIntID(_trialBalanceIntID));
            }

            var selectedColumn = new SelectedColumnInfo();
            string columnParameter = varianceColumnRow["Formula"].ToString();

            if (columnParameter.Trim().ToUpper().StartsWith("PDIFF"))
            {
                selectedColumn.VariancePercent = true;
                selectedColumn.VarianceAbsolute = CheckState.Unchecked;
                columnParameter = columnParameter.Replace("PDIFF", string.Empty);
            }
            else if (columnParameter.Trim().ToUpper().StartsWith("APDIFF"))
            {
                selectedColumn.VariancePercent = true;
                selectedColumn.VarianceAbsolute = CheckState.Checked;
                columnParameter = columnParameter.Replace("APDIFF", string.Empty);
            }
            else if (columnParameter.Trim().ToUpper().StartsWith("DDIFF"))
            {
                selectedColumn.VariancePercent = false;
                selectedColumn.VarianceAbsolute = CheckState.Unchecked;
                columnParameter = columnParameter.Replace("DDIFF", string.Empty);
            }
            else
            {
                selectedColumn.VariancePercent = false;
                selectedColumn.VarianceAbsolute = CheckState.Checked;
                columnParameter = columnParameter.Replace("ADDIFF", string.Empty);
            }

            // With the counter at 30000, the first parsed variance gets 30001, abbreviation
            // %Var30001 and name %Variance30001, or $Var30001 and $Variance30001 for an amount.
            // Convert.ToInt16 throws OverflowException once the next ID would pass 32767.
            _maxVarianceID = Math.Max(LowestMaxVariance, Convert.ToInt16(_maxVarianceID + 1));

            string abbrev = selectedColumn.VariancePercent ? string.Concat("%Var", _maxVarianceID.ToString()) : string.Concat("$Var", _maxVarianceID.ToString());
            string name = selectedColumn.VariancePercent ? string.Concat("%Variance", _maxVarianceID.ToString()) : string.Concat("$Variance", _maxVarianceID.ToString());

            columnParameter = columnParameter.TrimStart(new[] { '(' });
            columnParameter = columnParameter.TrimEnd(new[] { ')' });

            // Fewer than two comma-separated values throw IndexOutOfRangeException, and
            // non-numeric values throw FormatException. Both reach the caller through
            // GetSavedColumnsSet's rethrow.
            var idArray = columnParameter.Split(new[] { ',' });
            columnParameter = idArray[0];
            selectedColumn.VarianceColumn1 = Convert.ToInt16(columnParameter);
            columnParameter = idArray[1];
            selectedColumn.VarianceColumn2 = Convert.ToInt16(columnParameter);

            selectedColumn.BalanceTypePeriodMappingIntID = _maxVarianceID;
            selectedColumn.IsVariance = true;
            selectedColumn.Period = _formatInfo.BinderYEdate;
            selectedColumn.Abbrev = abbrev;
            selectedColumn.Name = name;
            selectedColumn.BalanceTypeIntID = Convert.ToInt16(varianceColumnRow["BalanceTypeIntID"]);

            return selectedColumn;
        }

        private SelectedColumnInfo GetNonVarianceColumnInfo(DataRow columnRow,
                                                            List<BalanceTypePeriodMappingInfo> allBalancePeriodTypes)
        {
            // Get selected column info
            BalanceTypePeriodMappingInfo balancePeriodType = allBalancePeriodTypes.FirstOrDefault(
                param =>
                    param.BalanceTypePeriodMappingIntID ==
                    Convert.ToInt16(columnRow["BalanceTypePeriodMappingIntID"]));
            // Builds a chosen column from the matching mapping type, keeping the saved row's
            // Sequence. It returns null when the saved mapping ID no longer exists, and the caller
            // then skips the row.
            if (balancePeriodType != null)
            {
                var selectedColumn = new SelectedColumnInfo
                                     {
                                         BalanceTypePeriodMappingIntID = balancePeriodType.BalanceTypePeriodMappingIntID,
                                         BalanceTypeIntID = balancePeriodType.BalanceTypeIntID,
                                         ReferencedMappingIntID = balancePeriodType.ReferencedMappingIntID,
                                         Period = balancePeriodType.Period,
                                         PriorPeriodNo = balancePeriodType.PriorPeriodNo,
                                         Abbrev = balancePeriodType.Abbrev,
                                         Name = balancePeriodType.Name,
                                         Formula = balancePeriodType.Formula,
                                         LeftWpRefInfo = balancePeriodType.LeftWpRefInfo,
                                         RightWpRefInfo = balancePeriodType.RightWpRefInfo,
                                         Sequence = Convert.ToInt16(columnRow["Sequence"])
                                     };
                return selectedColumn;
            }
            return null;
        }

        private void AddToDefaultColumns(BalanceTypePeriodMappingInfo oInfo)
        {
            try
            {
                // Appends a column while the default or saved set is being built, ignoring one
                // whose mapping ID is already chosen. A column that is neither a journal entry
                // type nor a variance also becomes a variance candidate, and EnableVariance reruns
                // after each such addition. Unlike AddToSelectedColumns, no view ID is stamped on
                // the new column.
                if (this._formatInfo.ListSelectedColumns.Count == 0)
                {
                    this._formatInfo.ListSelectedColumns.Add(new SelectedColumnInfo(oInfo));

                    if (!_lstluJournalEntryType.Contains(oInfo.BalanceTypeIntID)
                        && (oInfo.BalanceTypeIntID != Variance))
                    {
                        _lstVarianceColumns.Add(oInfo);
                        EnableVariance();
                    }
                }
                else
                {
                    // With a non-empty list, the mapping ID is checked first, so a saved set that
                    // lists a column twice keeps only its first position.
                    if (this._formatInfo.ListSelectedColumns.Where(w => w.BalanceTypePeriodMappingIntID == oInfo.BalanceTypePeriodMappingIntID).FirstOrDefault() == null)
                    {
                        this._formatInfo.ListSelectedColumns.Add(new SelectedColumnInfo(oInfo));

                        if (!_lstluJournalEntryType.Contains(oInfo.BalanceTypeIntID)
                                   && (oInfo.BalanceTypeIntID != Variance))
                        {
                            _lstVarianceColumns.Add(oInfo);
                            EnableVariance();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        // Main entry point where all set up controls begins.
        public void SetupControl(long tbid, string tbGuid)
        {
            try
            {
                // Resets the variance editors, then loads in order: views, the available columns
                // for the selected view, then journal entry types. Selecting a view may already
                // have loaded the available columns through cbxView_SelectedIndexChanged; the
                // explicit call makes sure they match the selection. Outside edit mode the chosen
                // columns are then rebuilt from the saved or default set, which needs the journal
                // entry types already loaded.
                _trialBalanceIntID = tbid;
                _trialBalanceGUID = tbGuid;

                // Nulled so that the next updates rebind the grid and the combo boxes instead of
                // refreshing bindings left over from an earlier trial balance.
                _bindAvailableColumns = null;
                _bindVarianceColumn1 = null;
                _bindVarianceColumn2 = null;

                this.btnAddAll.Enabled = true;
                this.btnAddOne.Enabled = true;
                this.btnRemoveAll.Enabled = true;
                this.btnRemoveOne.Enabled = true;

                this.cbxVarColumn1.Enabled = false;
                this.cbxVarColumn2.Enabled = false;
                this.ckbxVarAbsolute.Enabled = false;
                this.txbxVarDThreshold.Enabled = false;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = false;
                this.txbxVarPThreshold.Text = string.Empty;

                this._lstViews.Clear();
                this._lstAvailableColumns.Clear();

                this.SetupViews();
                // No view selected means no available columns are loaded here.
                if (this.cbxView.SelectedItem is ViewListInfo)
                {
                    this.SetupAvailableColumns((this.cbxView.SelectedItem as ViewListInfo).ViewIntID);
                }
                this.SetupluJournalEntryType();

                if (!this._EditMode)
                {
                    this._formatInfo.ListSelectedColumns.Clear();
                    this.SelectDefaultColumns();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void SetVarianceColumns()
        {
            // Puts the variance editors back to idle and re-enables the four add and remove
            // buttons. A click on the left grid calls this.
            cbxVarColumn1.Text = string.Empty;
            cbxVarColumn2.Text = string.Empty;
            txbxVarDThreshold.Text = string.Empty;
            txbxVarPThreshold.Text = string.Empty;

            cbxVarColumn1.Enabled = false;
            cbxVarColumn2.Enabled = false;
            txbxVarDThreshold.Enabled = false;
            txbxVarPThreshold.Enabled = false;

            btnAddAll.Enabled = true;
            btnAddOne.Enabled = true;
            btnRemoveAll.Enabled = true;
            btnRemoveOne.Enabled = true;
            btnVarDelete.Enabled = false;
        }

        public void UpdateSelectedColumnsForReport(List<SelectedColumnInfo> selectedColumnsInfo)
        {
            // Replaces the chosen list with one supplied by the caller. The old BindingSource
            // points at the previous list object, so it is discarded and rebuilt. The left grid is
            // then regreyed from scratch, and the variance candidates are rebuilt from the order
            // grid without journal entry types, variances or type-102 rows.
            _formatInfo.ListSelectedColumns.Clear();
            _formatInfo.ListSelectedColumns = selectedColumnsInfo;
            _bindSelectedColumns = null;
            UpdateSelectedColumns();
            UpdateVarianceControls();

            // Everything is turned black first, so that only columns in the new list end up grey.
            foreach (DataGridViewRow r in this.dtgvColumnSetup.Rows)
            {
                r.DefaultCellStyle.ForeColor = Color.Black;
            }

            foreach (DataGridViewRow orderRow in this.dtgvColumnOrder.Rows)
            {
                var info = orderRow.DataBoundItem;

                DataGridViewRow selectedRow = (from DataGridViewRow r in this.dtgvColumnSetup.Rows
                                               where r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals(orderRow.Cells["BalanceTypePeriodMappingIntID"].Value)
                                               select r).FirstOrDefault();
                if (selectedRow != null)
                {
                    selectedRow.DefaultCellStyle.ForeColor = Color.LightGray;
                }
            }

            // Candidates are taken from the bound grid rows, not the list, so each is added once
            // and only when the grid actually shows it.
            this._lstVarianceColumns.Clear();
            foreach (SelectedColumnInfo o in _formatInfo.ListSelectedColumns)
            {
                DataGridViewRow matchRow =
                    dtgvColumnOrder.Rows.Cast<DataGridViewRow>().FirstOrDefault(
                        r => r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals(o.BalanceTypePeriodMappingIntID));
                if (matchRow != null)
                {
                    BalanceTypePeriodMappingInfo i = matchRow.DataBoundItem as BalanceTypePeriodMappingInfo;
                    if (i != null && !_lstluJournalEntryType.Contains(i.BalanceTypeIntID) && !_lstVarianceColumns.Contains(i)
                        && i.BalanceTypeIntID != Variance
                        && i.BalanceTypeIntID != 102)
                    {
                        this._lstVarianceColumns.Add(i);
                    }
                }
            }
            UpdateVarianceControls();
        }

        private void UpdateSelectedColumns()
        {
            // Binds the right grid to the chosen list the first time, or after the binding was
            // nulled; it hides every bookkeeping property and makes Period read-only. Later calls
            // only refresh. Afterwards every non-variance row is made read-only, so only variance
            // rows can have their name and abbreviation edited.
            try
            {
                if (_bindSelectedColumns == null)
                {
                    _bindSelectedColumns = new BindingSource();
                    _bindSelectedColumns.DataSource = this._formatInfo.ListSelectedColumns;
                    this.dtgvColumnOrder.DataSource = _bindSelectedColumns;
                    this.dtgvColumnOrder.AutoGenerateColumns = false;
                    this.dtgvColumnOrder.AllowUserToAddRows = false;
                    this.dtgvColumnOrder.RowHeadersVisible = false;
                    this.dtgvColumnOrder.ScrollBars = ScrollBars.Vertical;
                    this.dtgvColumnOrder.AllowUserToResizeColumns = true;

                    this.dtgvColumnOrder.Columns["BalanceTypePeriodMappingIntID"].Visible = false;
                    this.dtgvColumnOrder.Columns["BalanceTypeIntID"].Visible = false;
                    this.dtgvColumnOrder.Columns["Formula"].Visible = false;
                    this.dtgvColumnOrder.Columns["LeftWpRefInfo"].Visible = false;
                    this.dtgvColumnOrder.Columns["RightWpRefInfo"].Visible = false;
                    this.dtgvColumnOrder.Columns["ReferencedMappingIntID"].Visible = false;
                    this.dtgvColumnOrder.Columns["VarianceColumn1"].Visible = false;
                    this.dtgvColumnOrder.Columns["VarianceColumn2"].Visible = false;
                    this.dtgvColumnOrder.Columns["VarianceAbsolute"].Visible = false;
                    this.dtgvColumnOrder.Columns["IsVariance"].Visible = false;
                    this.dtgvColumnOrder.Columns["VariancePT"].Visible = false;
                    this.dtgvColumnOrder.Columns["VarianceDT"].Visible = false;
                    this.dtgvColumnOrder.Columns["VariancePercent"].Visible = false;
                    this.dtgvColumnOrder.Columns["ViewIntID"].Visible = false;
                    this.dtgvColumnOrder.Columns["PriorPeriodNo"].Visible = false;
                    this.dtgvColumnOrder.Columns["Sequence"].Visible = false;

                    this.dtgvColumnOrder.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    this.dtgvColumnOrder.Columns["Abbrev"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    this.dtgvColumnOrder.Columns["Period"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
                    // Period is read-only even on variance rows; it always shows the date set in
                    // code.
                    this.dtgvColumnOrder.Columns["Period"].ReadOnly = true;
                }
                else
                {
                    _bindSelectedColumns.ResetBindings(false);
                }

                foreach (DataGridViewRow row in dtgvColumnOrder.Rows)
                {
                    BalanceTypePeriodMappingInfo b = row.DataBoundItem as BalanceTypePeriodMappingInfo;

                    // Read-only state is per row and is lost on rebinding, so it is reapplied
                    // after every refresh.
                    row.ReadOnly = !b.IsVariance;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void UpdateVarianceControls()
        {
            // Rebinds or refreshes both variance combo boxes over the candidate list, then resets
            // every variance editor to empty and disabled and clears the order-grid selection.
            // Each combo box gets its own BindingSource, so the two keep separate selections over
            // the same list; with a shared source, choosing in one would move the other.
            try
            {
                if (_bindVarianceColumn1 == null)
                {
                    _bindVarianceColumn1 = new BindingSource();
                    _bindVarianceColumn1.DataSource = this._lstVarianceColumns;
                    this.cbxVarColumn1.DataSource = _bindVarianceColumn1;
                    this.cbxVarColumn1.ValueMember = "BalanceTypePeriodMappingIntID";
                    this.cbxVarColumn1.DisplayMember = "Name";
                    this.cbxVarColumn1.SelectedIndex = -1;
                }
                else
                {
                    _bindVarianceColumn1.ResetBindings(false);
                    this.cbxVarColumn1.SelectedIndex = -1;
                }

                if (_bindVarianceColumn2 == null)
                {
                    _bindVarianceColumn2 = new BindingSource();
                    _bindVarianceColumn2.DataSource = this._lstVarianceColumns;
                    this.cbxVarColumn2.DataSource = _bindVarianceColumn2;
                    this.cbxVarColumn2.ValueMember = "BalanceTypePeriodMappingIntID";
                    this.cbxVarColumn2.DisplayMember = "Name";
                    this.cbxVarColumn2.SelectedIndex = -1;
                }
                else
                {
                    _bindVarianceColumn2.ResetBindings(false);
                    this.cbxVarColumn2.SelectedIndex = -1;
                }

                // Clearing Text and calling Update makes the combo boxes repaint blank at once
                // after SelectedIndex -1.
                this.cbxVarColumn1.Text = string.Empty;
                this.cbxVarColumn1.Update();
                this.cbxVarColumn2.Text = string.Empty;
                this.cbxVarColumn2.Update();
                btnVarDelete.Enabled = false;

                this.cbxVarColumn1.Enabled = false;
                this.cbxVarColumn2.Enabled = false;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                this.ckbxVarAbsolute.Enabled = false;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarDThreshold.Enabled = false;
                this.txbxVarPThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = false;

                this.dtgvColumnOrder.ClearSelection();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void RemoveVarianceColumn(short id)
        {
            // Removes the first candidate with this mapping ID. Breaking right after Remove keeps
            // the foreach from failing on the changed list.
            foreach (BalanceTypePeriodMappingInfo o in this._lstVarianceColumns)
            {
                if (o.BalanceTypePeriodMappingIntID == id)
                {
                    this._lstVarianceColumns.Remove(o);
                    break;
                }
            }
        }

        private void RemoveSelectedColumn(short id)
        {
            // Same pattern for the chosen list: only the first match is removed, and the loop
            // stops before enumerating the changed list again.
            foreach (SelectedColumnInfo o in _formatInfo.ListSelectedColumns)
            {
                if (o.BalanceTypePeriodMappingIntID == id)
                {
                    this._formatInfo.ListSelectedColumns.Remove(o);
                    break;
                }
            }
        }

        public void EnableVariance()
        {
            // Enables the new-variance buttons when at least two candidates exist and funds are
            // not combined; with fewer candidates, every variance editor is cleared and disabled.
            // Separately, it raises EventEnableVaraince to tell listeners whether the order grid
            // holds any variance row. The grid is read, not the list, so callers refresh the grid
            // first when the event should reflect their changes.
            if (this._lstVarianceColumns.Count >= 2)
            {
                if (isCombineFunds == false)
                {
                    btnVarPNew.Enabled = true;
                    btnVarDNew.Enabled = true;
                }
                else
                {
                    btnVarPNew.Enabled = false;
                    btnVarDNew.Enabled = false;
                }
                
            }
            else
            {
                this.btnVarPNew.Enabled = false;
                this.btnVarDNew.Enabled = false;
                this.cbxVarColumn1.Enabled = false;
                this.cbxVarColumn2.Enabled = false;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                this.ckbxVarAbsolute.Enabled = false;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarDThreshold.Enabled = false;
                this.txbxVarPThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = false;
            }

            bool bIsVariance = false;

            // One variance row is enough; the loop stops at the first.
            foreach (DataGridViewRow drow in dtgvColumnOrder.Rows)
            {
                if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance)
                {
                    bIsVariance = true;
                    break;
                }
            }

            if (bIsVariance)
            {
                EventEnableVaraince?.Invoke(true, null);
            }
            else
            {
                EventEnableVaraince?.Invoke(false, null);
            }
        }

        private void AddToSelectedColumns(BalanceTypePeriodMappingInfo oInfo)
        {
            try
            {
                // Appends a column the user picked, stamped with the current view ID, unless its
                // mapping ID is already chosen. Any column whose type is not a journal entry type
                // becomes a variance candidate.
                if (this._formatInfo.ListSelectedColumns.Count == 0)
                {
                    this._formatInfo.ListSelectedColumns.Add(new SelectedColumnInfo(oInfo, this._viewID));

                    if (!_lstluJournalEntryType.Contains(oInfo.BalanceTypeIntID))
                    {
                        _lstVarianceColumns.Add(oInfo);
                        EnableVariance();
                    }
                }
                else
                {
                    if (this._formatInfo.ListSelectedColumns.Where(w => w.BalanceTypePeriodMappingIntID == oInfo.BalanceTypePeriodMappingIntID).FirstOrDefault() == null)
                    {
                        this._formatInfo.ListSelectedColumns.Add(new SelectedColumnInfo(oInfo, this._viewID));

                        if (!_lstluJournalEntryType.Contains(oInfo.BalanceTypeIntID))
                        {
                            _lstVarianceColumns.Add(oInfo);
                            EnableVariance();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private bool CanRemoveSelectedColumn(short id)
        {
            // Returns false when any variance row in the order grid compares the given mapping ID;
            // removing that column would leave such a variance without one side.
            try
            {
                foreach (DataGridViewRow drow in this.dtgvColumnOrder.Rows)
                {
                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance)
                    {
                        if (Convert.ToInt16(drow.Cells["VarianceColumn1"].Value) == id
                            || Convert.ToInt16(drow.Cells["VarianceColumn2"].Value) == id)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public bool ValidateVarianceColumns()
        {
            // Checks that every variance row has both compared columns chosen, with -1 marking an
            // unchosen side. Each incomplete row is selected and its threshold and columns are
            // loaded into the editors, percent rows into the percent box and amount rows into the
            // amount box. With several incomplete rows, the editors show the last one checked.
            // Returns false if any row is incomplete.
            int rowIndex = 0;
            bool result = true;

            try
            {
                // rowIndex starts at the last row but is overwritten before any use by the index
                // of each incomplete row.
                if (this.dtgvColumnOrder.Rows.Count > 0)
                {
                    rowIndex = this.dtgvColumnOrder.Rows.Count - 1;
                }
                foreach (DataGridViewRow drow in this.dtgvColumnOrder.Rows)
                {
                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance)
                    {
                        if (Convert.ToBoolean(drow.Cells["VariancePercent"].Value)
                             && Convert.ToBoolean(drow.Cells["IsVariance"].Value))
                        {
                            if (Convert.ToInt16(drow.Cells["VarianceColumn1"].Value) == -1
                            || Convert.ToInt16(drow.Cells["VarianceColumn2"].Value) == -1)
                            {
                                result = false;
                                rowIndex = drow.Index;
                                if (this.dtgvColumnOrder.Rows.Count > 0)
                                {
                                    this.dtgvColumnOrder.Rows[rowIndex].Selected = true;
                                    SelectedColumnInfo szinfo = this.dtgvColumnOrder.Rows[rowIndex].DataBoundItem as SelectedColumnInfo;
                                    this.txbxVarPThreshold.Enabled = true;
                                    this.txbxVarPThreshold.Text = szinfo.VariancePT;
                                    this.txbxVarDThreshold.Enabled = false;
                                    this.txbxVarDThreshold.Text = string.Empty;
                                    this.cbxVarColumn1.SelectedItem = szinfo.VarianceColumn1;
                                    this.cbxVarColumn2.SelectedItem = szinfo.VarianceColumn2;
                                }
                                // continue skips the amount check below, which cannot match a
                                // percent row anyway.
                                continue;
                            }
                        }
                    }

                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance)
                    {
                        if (!Convert.ToBoolean(drow.Cells["VariancePercent"].Value)&&
                            Convert.ToBoolean(drow.Cells["IsVariance"].Value))
                        {
                            if (Convert.ToInt16(drow.Cells["VarianceColumn1"].Value) == -1
                            || Convert.ToInt16(drow.Cells["VarianceColumn2"].Value) == -1)
                            {
                                result = false;
                                rowIndex = drow.Index;
                                if (this.dtgvColumnOrder.Rows.Count > 0)
                                {
                                    this.dtgvColumnOrder.Rows[rowIndex].Selected = true;
                                    SelectedColumnInfo szinfo = this.dtgvColumnOrder.Rows[rowIndex].DataBoundItem as SelectedColumnInfo;
                                    this.txbxVarPThreshold.Enabled = false;
                                    this.txbxVarPThreshold.Text = string.Empty;
                                    this.txbxVarDThreshold.Enabled = true;
                                    this.txbxVarDThreshold.Text = szinfo.VarianceDT;
                                    this.cbxVarColumn1.SelectedItem = szinfo.VarianceColumn1;
                                    this.cbxVarColumn2.SelectedItem = szinfo.VarianceColumn2;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            
            return result;
        }

        public bool ValidateVarianceColumnValue()
        {
            // Checks that every non-empty variance threshold parses as a decimal under the current
            // culture. On the first failure it selects that row, loads its threshold and columns
            // into the editors, makes it the edited variance, shows the locale's error and returns
            // false. Empty thresholds pass.
            int rowIndex = 0;
            bool result = true;

            try
            {
                foreach (DataGridViewRow drow in this.dtgvColumnOrder.Rows)
                {
                    // Calling ToString on the threshold cell assumes the value is not null; an
                    // empty string passes through to the skip.
                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance
                        && Convert.ToBoolean(drow.Cells["VariancePercent"].Value)
                        && Convert.ToBoolean(drow.Cells["IsVariance"].Value)
                        && !string.IsNullOrEmpty(drow.Cells["VariancePT"].Value.ToString()))
                    {
                        string sPercentString = drow.Cells["VariancePT"].Value.ToString();
                        decimal sPercent;

                        if (!decimal.TryParse(sPercentString, out sPercent))
                        {
                            drow.Selected = true;
                            this.txbxVarPThreshold.Enabled = true;
                            this.txbxVarPThreshold.Text = sPercentString;
                            this.txbxVarDThreshold.Enabled = false;
                            this.txbxVarDThreshold.Text = string.Empty;

                            // rowIndex is increased once per row at the end of the loop, so here
                            // it equals drow's index.
                            var selectedVariance =
                                (this.dtgvColumnOrder.Rows[rowIndex].DataBoundItem as SelectedColumnInfo);

                            this.cbxVarColumn1.SelectedItem = selectedVariance.VarianceColumn1;
                            this.cbxVarColumn2.SelectedItem = selectedVariance.VarianceColumn2;
                            _selectedVariance = selectedVariance;

                            // French regional settings pick the French resource key; every other
                            // setting uses the default key.
                            if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French)
                            {
                                MessageBox.Show(ResourceHelper.GetString("ERROR_Report_Pect_Value_French"),
                                                "Audit Workbench", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(ResourceHelper.GetString("ERROR_Report_Pect_Value"),
                                                "Audit Workbench", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                            result = false;
                            break;
                        }
                    }

                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance
                        && !Convert.ToBoolean(drow.Cells["VariancePercent"].Value)
                        && Convert.ToBoolean(drow.Cells["IsVariance"].Value)
                        && !string.IsNullOrEmpty(drow.Cells["VarianceDT"].Value.ToString()))
                    {
                        string sDiffString = drow.Cells["VarianceDT"].Value.ToString();
                        decimal sDiff;

                        if (!decimal.TryParse(sDiffString, out sDiff))
                        {
                            drow.Selected = true;
                            this.txbxVarPThreshold.Enabled = false;
                            this.txbxVarPThreshold.Text = string.Empty;
                            this.txbxVarDThreshold.Enabled = true;
                            this.txbxVarDThreshold.Text = sDiffString;

                            var selectedVariance =
                                (this.dtgvColumnOrder.Rows[rowIndex].DataBoundItem as SelectedColumnInfo);

                            this.cbxVarColumn1.SelectedItem = selectedVariance.VarianceColumn1;
                            this.cbxVarColumn2.SelectedItem = selectedVariance.VarianceColumn2;
                            _selectedVariance = selectedVariance;
                            if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French)
                            {
                                MessageBox.Show(ResourceHelper.GetString("ERROR_Report_Decimal_Value_French"),
                                                "Audit Workbench", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(ResourceHelper.GetString("ERROR_Report_Decimal_Value"),
                                                "Audit Workbench", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                            result = false;
                            break;
                        }
                    }

                    // Advanced only for rows that pass, which keeps it equal to the index of the
                    // next row checked.
                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return result;
        }

        private void RemoveRowVariance(short id)
        {
            try
            {
                // Removes every variance column whose first or second side is the given mapping
                // ID. ToList takes the matches out of the query first, so the loop can remove them
                // from the list it searched.
                var selectedVariance = this._formatInfo.ListSelectedColumns.Where(w => (w.BalanceTypeIntID == Variance) &&
                                              ((w.VarianceColumn1 == id) || (w.VarianceColumn2 == id))).ToList();
                if (selectedVariance != null)
                {
                    foreach (SelectedColumnInfo szinfo in selectedVariance)
                    {
                        this._formatInfo.ListSelectedColumns.Remove(szinfo);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void RemoveSelectedColumnRow(short id)
        {
            try
            {
                // Removes a chosen column along with any variances that compare it, takes it out
                // of the variance candidates, and turns its left row back to black so it can be
                // added again.
                RemoveRowVariance(id);
                RemoveSelectedColumn(id);
                RemoveVarianceColumn(id);

                if (this.dtgvColumnSetup.Rows.Count != 0)
                {
                    // The ID is boxed as a short to match the cell's value type; Equals between
                    // boxed values of different numeric types returns false.
                    var selectedColumn = dtgvColumnSetup.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals((object)id)).FirstOrDefault();
                    if (selectedColumn != null)
                    {
                        selectedColumn.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region | Events |

        private void btnAddOne_Click(object sender, EventArgs e)
        {
            // Adds the rows selected on the left to the chosen list, greys them, and disables the
            // add buttons once every left row is grey.
            BalanceTypePeriodMappingInfo oInfo = null;
            try
            {
                //Added to order the selection to Format Columns window
                List<DataGridViewRow> sortList = new List<DataGridViewRow>();
                foreach (DataGridViewRow r in this.dtgvColumnSetup.SelectedRows)
                {
                    sortList.Add(r);
                }

                // Rows go in by Sequence, not by the order they were selected: rows selected with
                // Sequence 7 and then 3 are added as 3, then 7.
                sortList.Sort((x, y) =>
                {
                    IComparable xS = ((IComparable)x.Cells["Sequence"].Value);
                    IComparable yS = ((IComparable)y.Cells["Sequence"].Value);

                    return xS.CompareTo(yS);
                });

                foreach (DataGridViewRow r in sortList)
                {
                    oInfo = r.DataBoundItem as BalanceTypePeriodMappingInfo;
                    AddToSelectedColumns(oInfo);
                    r.DefaultCellStyle.ForeColor = Color.LightGray;
                }

                // AddToSelectedColumns changed only the lists, so the grid and the combo boxes are
                // refreshed here.
                UpdateSelectedColumns();
                UpdateVarianceControls();

                this.dtgvColumnSetup.ClearSelection();
                this.dtgvColumnOrder.ClearSelection();

                if (this.dtgvColumnOrder.Rows.Count > 0)
                {
                    btnRemoveAll.Enabled = true;
                    btnRemoveOne.Enabled = true;
                }

                // Grey fore colour is the only record of which left rows are already chosen.
                IEnumerable<DataGridViewRow> colsetupLightGrayText =
                        (from DataGridViewRow x in this.dtgvColumnSetup.Rows
                         where (x.DefaultCellStyle.ForeColor == Color.LightGray)
                         select x);
                if (this.dtgvColumnSetup.Rows.Count == colsetupLightGrayText.Count())
                {
                    btnAddAll.Enabled = false;
                    btnAddOne.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            // Removes each row that has a selected cell. Cells are walked in order, and a row is
            // acted on when the walk reaches a cell of another row; the last row is handled after
            // the loop. Removing a non-variance column that a variance compares needs
            // confirmation, and on yes the column goes together with those variances. Variance
            // rows are removed without asking.
            int prevRow = -1;
            bool result = true;

            try
            {
                foreach (DataGridViewCell c in this.dtgvColumnOrder.SelectedCells)
                {
                    if (prevRow != c.OwningRow.Index && prevRow != -1)
                    {
                        result = true;

                        // Row indexes stay valid through the loop, because only the lists change;
                        // the grid is not refreshed until UpdateSelectedColumns below.
                        short id = Convert.ToInt16(this.dtgvColumnOrder.Rows[prevRow].Cells["BalanceTypePeriodMappingIntID"].Value);
                        if (Convert.ToInt16(this.dtgvColumnOrder.Rows[prevRow].Cells["BalanceTypeIntID"].Value) != Variance)
                        {
                            result = CanRemoveSelectedColumn(id);
                            if (!result)
                            {
                                // result stays false after the prompt, so the removal under it is
                                // skipped whatever the answer, and a yes removes the row only
                                // once.
                                if (MessageBox.Show(ResourceHelper.GetString("CONFIRM_REMOVE_ROW_AND_VARIANCE"), "Audit Workbench",
                                                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    RemoveSelectedColumnRow(id);
                                }
                            }
                        }
                        if (result)
                        {
                            RemoveSelectedColumnRow(id);
                        }
                    }
                    prevRow = c.RowIndex;
                }

                if (prevRow != -1)
                {
                    result = true;
                    short id = Convert.ToInt16(this.dtgvColumnOrder.Rows[prevRow].Cells["BalanceTypePeriodMappingIntID"].Value);
                    if (Convert.ToInt16(this.dtgvColumnOrder.Rows[prevRow].Cells["BalanceTypeIntID"].Value) != Variance)
                    {
                        result = CanRemoveSelectedColumn(id);
                        if (!result)
                        {
                            if (MessageBox.Show(ResourceHelper.GetString("CONFIRM_REMOVE_ROW_AND_VARIANCE"),
                                                 "Audit Workbench", MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                RemoveSelectedColumnRow(id);
                            }
                        }
                    }
                    if (result)
                    {
                        RemoveSelectedColumnRow(id);
                    }
                }

                UpdateSelectedColumns();
                UpdateVarianceControls();

                // Rerun after the grid refresh, so the variance event reflects the rows that
                // remain.
                EnableVariance();

                if (this.dtgvColumnOrder.Rows.Count == 0)
                {
                    btnRemoveAll.Enabled = false;
                    btnRemoveOne.Enabled = false;
                    btnAddAll.Enabled = true;
                    btnAddOne.Enabled = true;
                }
                // If the grid still has a current row, the editors are loaded for that row.
                if (this.dtgvColumnOrder.CurrentRow != null)
                {
                    int idx = this.dtgvColumnOrder.CurrentRow.Index;
                    this.ProcessVariance(idx);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds every left row not yet chosen, in grid order, and records each column whose
                // type is not a journal entry type as a candidate once. EnableVariance runs once
                // at the end instead of once per column.
                foreach (DataGridViewRow r in this.dtgvColumnSetup.Rows)
                {
                    BalanceTypePeriodMappingInfo oInfo = r.DataBoundItem as BalanceTypePeriodMappingInfo;
                    if (this._formatInfo.ListSelectedColumns.Where(param => param.BalanceTypePeriodMappingIntID == oInfo.BalanceTypePeriodMappingIntID).FirstOrDefault() == null)
                    {
                        this._formatInfo.ListSelectedColumns.Add(new SelectedColumnInfo(oInfo, this._viewID));
                    }

                    if (!_lstluJournalEntryType.Contains(oInfo.BalanceTypeIntID))
                    {
                        if (this._lstVarianceColumns.Where(param => param.BalanceTypePeriodMappingIntID == oInfo.BalanceTypePeriodMappingIntID).FirstOrDefault() == null)
                        {
                            this._lstVarianceColumns.Add(oInfo);
                        }
                    }
                    // Every row is greyed, including ones that were already chosen, which leaves
                    // the left grid entirely grey.
                    r.DefaultCellStyle.ForeColor = Color.LightGray;
                }

                UpdateSelectedColumns();
                UpdateVarianceControls();

                this.dtgvColumnSetup.ClearSelection();
                this.dtgvColumnOrder.ClearSelection();

                EnableVariance();

                this.btnAddAll.Enabled = false;
                this.btnAddOne.Enabled = false;
                this.btnRemoveAll.Enabled = true;
                this.btnRemoveOne.Enabled = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                // If any chosen column is a variance, asks once for confirmation and does nothing
                // on no. Otherwise it clears both lists, turns all left rows black and resets the
                // buttons.
                foreach (SelectedColumnInfo o in _formatInfo.ListSelectedColumns)
                {
                    if (o.BalanceTypeIntID == Variance)
                    {
                        if (MessageBox.Show(ResourceHelper.GetString("CONFIRM_REMOVE_ROW_AND_VARIANCE"), "Audit Workbench",
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        // break after a yes means the question is asked only once, however many
                        // variances there are.
                        break;
                    }
                }

                this._lstVarianceColumns.Clear();
                this._formatInfo.ListSelectedColumns.Clear();

                foreach (DataGridViewRow r in this.dtgvColumnSetup.Rows)
                {
                    r.DefaultCellStyle.ForeColor = Color.Black;
                }

                UpdateSelectedColumns();
                UpdateVarianceControls();

                EnableVariance();

                btnRemoveAll.Enabled = false;
                btnRemoveOne.Enabled = false;
                btnAddAll.Enabled = true;
                btnAddOne.Enabled = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Moves the single selected row up one place by swapping it with the previous item in
            // the chosen list. It then rebinds and reselects the moved row, keeping the current
            // column when there is one. Grid rows and list items share indexes, which is what lets
            // the row index address the list.
            if ((this.dtgvColumnOrder.SelectedRows.Count > 1) ||
                (this.dtgvColumnOrder.SelectedRows.Count == 0))
            {
                return;
            }

            DataGridView dgv = dtgvColumnOrder;
            try
            {
                int totalRows = dgv.Rows.Count;
                int index = dgv.SelectedCells[0].OwningRow.Index;
                // The first row cannot move up. For example, the row at index 2 swaps with list
                // item 1, and the row at index 1 ends up selected.
                if (index == 0)
                {
                    return;
                }
                SelectedColumnInfo info = this._formatInfo.ListSelectedColumns[index - 1];
                this._formatInfo.ListSelectedColumns[index - 1] = this._formatInfo.ListSelectedColumns[index];
                this._formatInfo.ListSelectedColumns[index] = info;
                int column = dgv.SelectedCells[0].OwningColumn.Index;

                // Rebinding clears row read-only state, and UpdateSelectedColumns reapplies it for
                // the new order.
                _bindSelectedColumns = null;
                UpdateSelectedColumns();
                dgv.ClearSelection();
                dgv.Rows[index - 1].Selected = true;
                int columnIndex = dgv.CurrentCell != null ? dgv.CurrentCell.ColumnIndex : dgv.FirstDisplayedScrollingColumnIndex;
                dgv.CurrentCell = dgv.Rows[index - 1].Cells[columnIndex];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            // Mirror of btnMoveUp_Click: it swaps with the next item, and the last row cannot move
            // down.
            if ((this.dtgvColumnOrder.SelectedRows.Count > 1) ||
                (this.dtgvColumnOrder.SelectedRows.Count == 0))
            {
                return;
            }

            DataGridView dgv = dtgvColumnOrder;
            try
            {
                int totalRows = dgv.Rows.Count;
                int index = dgv.SelectedCells[0].OwningRow.Index;
                if (index == totalRows - 1)
                {
                    return;
                }
                SelectedColumnInfo info = this._formatInfo.ListSelectedColumns[index + 1];
                this._formatInfo.ListSelectedColumns[index + 1] = this._formatInfo.ListSelectedColumns[index];
                this._formatInfo.ListSelectedColumns[index] = info;
                int column = dgv.SelectedCells[0].OwningColumn.Index;

                _bindSelectedColumns = null;
                UpdateSelectedColumns();
                dgv.ClearSelection();
                dgv.Rows[index + 1].Selected = true;
                int columnIndex = dgv.CurrentCell != null ? dgv.CurrentCell.ColumnIndex : dgv.FirstDisplayedScrollingColumnIndex;
                dgv.CurrentCell = dgv.Rows[index + 1].Cells[columnIndex];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnNewPVar_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts a new percent variance. It refuses while any existing variance lacks a
                // side. Otherwise it takes the next variance ID, opens the column pickers, the
                // absolute box and the percent threshold box, and appends the blank variance
                // through CreateVariance, which also makes it the edited variance.
                if (!ValidateVarianceColumns())
                {
                    MessageBox.Show(ResourceHelper.GetString("ERROR_VARIANCECOLUMN_INCOMPLETE"), "Audit Workbench",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                this._variancePercent = true;
                _selectedVariance = null;

                this.cbxVarColumn1.Text = string.Empty;
                this.cbxVarColumn2.Text = string.Empty;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                // With the counter at 30001, the new variance gets 30002; Convert.ToInt16 throws
                // once the counter would pass 32767.
                _maxVarianceID = Math.Max(LowestMaxVariance, Convert.ToInt16(_maxVarianceID + 1));

                // The name and abbreviation are fixed text with no number; the user can rename the
                // row in the grid, where CellEndEdit enforces uniqueness.
                this._newVarianceAbbrev =  "%Var";
                this._newVarianceName =  "%Variance";
                this._newVarianceID = _maxVarianceID;

                cbxVarColumn1.Enabled = true;
                cbxVarColumn2.Enabled = true;
                cbxVarColumn1.SelectedIndex = -1;
                cbxVarColumn2.SelectedIndex = -1;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                this.ckbxVarAbsolute.Enabled = true;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarDThreshold.Enabled = false;
                this.txbxVarPThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = true;
                this.cbxVarColumn1.Focus();

                this.CreateVariance();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnNewDVar_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the percent handler, but builds an amount variance and opens the amount
                // threshold box instead.
                if (!ValidateVarianceColumns())
                {
                    MessageBox.Show(ResourceHelper.GetString("ERROR_VARIANCECOLUMN_INCOMPLETE"), "Audit Workbench",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                this._variancePercent = false;
                _selectedVariance = null;

                this.cbxVarColumn1.Text = string.Empty;
                this.cbxVarColumn2.Text = string.Empty;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                _maxVarianceID = Math.Max(LowestMaxVariance, Convert.ToInt16(_maxVarianceID + 1));

                this._newVarianceAbbrev = "$Var";
                this._newVarianceName = "$Variance";
                this._newVarianceID = _maxVarianceID;

                cbxVarColumn1.Enabled = true;
                cbxVarColumn2.Enabled = true;
                cbxVarColumn1.SelectedIndex = -1;
                cbxVarColumn2.SelectedIndex = -1;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                this.ckbxVarAbsolute.Enabled = true;
                this.txbxVarPThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = false;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarDThreshold.Enabled = true;
                this.cbxVarColumn1.Focus();

                this.CreateVariance();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDeleteVar_Click(object sender, EventArgs e)
        {
            // Only a single selected row is handled; with none or several selected, nothing
            // happens.
            if ((this.dtgvColumnOrder.SelectedRows.Count > 1) ||
                (this.dtgvColumnOrder.SelectedRows.Count == 0))
            {
                return;
            }

            DataGridView dgv = dtgvColumnOrder;
            try
            {
                // The selected row is removed only when it is a variance. Any other row is left in
                // place, but the editors are still reset.
                int index = dgv.SelectedCells[0].OwningRow.Index;
                if (Convert.ToInt16(this.dtgvColumnOrder.Rows[index].Cells["BalanceTypeIntID"].Value) == Variance)
                {
                    this.dtgvColumnOrder.Rows.RemoveAt(index);
                }
                // EnableVariance reads the grid, so it sees the removal straight away.
                EnableVariance();

                btnVarDelete.Enabled = false;
                this.cbxVarColumn1.Text = string.Empty;
                this.cbxVarColumn2.Text = string.Empty;
                this.cbxVarColumn1.Enabled = false;
                this.cbxVarColumn2.Enabled = false;
                this.cbxVarColumn1.SelectedIndex = -1;
                this.cbxVarColumn2.SelectedIndex = -1;
                this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                this.ckbxVarAbsolute.Enabled = false;
                this.txbxVarDThreshold.Text = string.Empty;
                this.txbxVarDThreshold.Enabled = false;
                this.txbxVarPThreshold.Text = string.Empty;
                this.txbxVarPThreshold.Enabled = false;

                this.dtgvColumnOrder.ClearSelection();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cbxVarColumn_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Writes the combo box choices into the edited variance. When both boxes show the
                // same text, the one not just changed is cleared and any cleared side is stored as
                // -1. Otherwise each chosen side stores its mapping ID. For example, choosing A in
                // the second box while the first shows A clears the first: the nested event stores
                // A as the second side, and the first side ends as -1.
                if (_selectedVariance != null)
                {
                    if (this.cbxVarColumn1.Text == this.cbxVarColumn2.Text)
                    {
                        if ((sender as ComboBox).Name == "cbxVarColumn1")
                        {
                            this.cbxVarColumn2.SelectedIndex = -1;
                        }
                        else
                        {
                            this.cbxVarColumn1.SelectedIndex = -1;
                        }

                        if (this.cbxVarColumn1.SelectedIndex == -1)
                        {
                            _selectedVariance.VarianceColumn1 = -1;
                        }
                        if (this.cbxVarColumn2.SelectedIndex == -1)
                        {
                            _selectedVariance.VarianceColumn2 = -1;
                        }
                    }
                    else
                    {
                        if (this.cbxVarColumn1.SelectedItem != null)
                            _selectedVariance.VarianceColumn1 = (this.cbxVarColumn1.SelectedItem as BalanceTypePeriodMappingInfo).BalanceTypePeriodMappingIntID;

                        if (this.cbxVarColumn2.SelectedItem != null)
                            _selectedVariance.VarianceColumn2 = (this.cbxVarColumn2.SelectedItem as BalanceTypePeriodMappingInfo).BalanceTypePeriodMappingIntID;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CreateVariance()
        {
            // Appends a variance whose two sides are both -1, with whatever threshold is in the
            // box for its kind; right after the new-variance buttons clear it, that is empty. It
            // rebinds the right grid, then selects and unlocks the last row, which is the new one
            // because rows follow list order. The new column becomes the edited variance, and the
            // add and remove buttons stay disabled until a non-variance row is clicked.
            SelectedColumnInfo selectedColumn = new SelectedColumnInfo
            {
                BalanceTypePeriodMappingIntID = this._newVarianceID,
                Period = _formatInfo.BinderYEdate,
                BalanceTypeIntID = Variance,
                Name = this._newVarianceName,
                Abbrev = this._newVarianceAbbrev,
                VarianceColumn1 = -1,
                VarianceColumn2 = -1,
                VariancePercent = this._variancePercent,
                VarianceAbsolute = this.ckbxVarAbsolute.CheckState,
                IsVariance = true,
                ViewIntID = this._viewID
            };

            if (this._variancePercent)
            {
                selectedColumn.VariancePT = this.txbxVarPThreshold.Text;
            }
            else
            {
                selectedColumn.VarianceDT = this.txbxVarDThreshold.Text;
            }

            this._formatInfo.ListSelectedColumns.Add(selectedColumn);
            UpdateSelectedColumns();

            if (dtgvColumnOrder.Rows.Count > 0)
            {
                dtgvColumnOrder.Rows[this._formatInfo.ListSelectedColumns.Count - 1].Selected = true;
                dtgvColumnOrder.Rows[this._formatInfo.ListSelectedColumns.Count - 1].ReadOnly = false;
            }
            _selectedVariance = selectedColumn;

            btnVarDelete.Enabled = true;
            btnAddAll.Enabled = false;
            btnAddOne.Enabled = false;
            btnRemoveAll.Enabled = false;
            btnRemoveOne.Enabled = false;
        }

        private void dtgvColumnSetup_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the left grid ends any variance editing: the right-hand selection and
            // _selectedVariance are cleared and the editors are reset. Multi-row selections are
            // left as they are.
            if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
            {
                if (this.dtgvColumnSetup.SelectedRows.Count > 1)
                {
                    return;
                }
                this.dtgvColumnOrder.ClearSelection();
                _selectedVariance = null;
                SetVarianceColumns();
            }
        }

        private void dtgvColumnOrder_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
            {
                // Uses the row of the first selected cell, not e.RowIndex.
                var idx = this.dtgvColumnOrder.SelectedCells[0].OwningRow.Index;
                ProcessVariance(idx);
            }
        }

        private void ProcessVariance(int idx)
        {
            // Loads the row at idx into the variance editors, unless several rows are selected.
            // For a variance row it disables the add and remove buttons, enables delete and the
            // pickers, and shows each side that is still a candidate, leaving the box blank
            // otherwise. It copies the absolute state and both thresholds, enabling only the box
            // that matches the kind. For any other row the editors are cleared and disabled and
            // the add and remove buttons enabled. Either way the row becomes _selectedVariance.
            if (this.dtgvColumnOrder.SelectedRows.Count > 1)
            {
                return;
            }
            this.dtgvColumnSetup.ClearSelection();

            DataGridView dgv = this.dtgvColumnOrder;
            try
            {
                SelectedColumnInfo szinfo = this.dtgvColumnOrder.Rows[idx].DataBoundItem as SelectedColumnInfo;
                // Cleared while loading, so the combo box and checkbox change handlers do not
                // write the loaded values back into a variance.
                _selectedVariance = null;

                if (Convert.ToInt16(this.dtgvColumnOrder.Rows[idx].Cells["BalanceTypeIntID"].Value) == Variance)
                {
                    this.btnAddAll.Enabled = false;
                    this.btnAddOne.Enabled = false;
                    this.btnRemoveAll.Enabled = false;
                    this.btnRemoveOne.Enabled = false;
                    this.btnVarDelete.Enabled = true;
                    this.cbxVarColumn1.Enabled = true;
                    this.cbxVarColumn2.Enabled = true;
                    this.ckbxVarAbsolute.Enabled = true;

                    SelectedColumnInfo selectedVariance = szinfo;

                    // A side whose mapping ID is -1, or no longer a candidate, finds no item and
                    // leaves the box blank.
                    var item = _lstVarianceColumns.Where(param => param.BalanceTypePeriodMappingIntID == selectedVariance.VarianceColumn1).FirstOrDefault();
                    if (item != null)
                    {
                        this.cbxVarColumn1.SelectedItem = item;
                        this.cbxVarColumn1.Text = item.Name;
                        this.cbxVarColumn1.Update();
                    }
                    else
                    {
                        this.cbxVarColumn1.SelectedIndex = -1;
                        this.cbxVarColumn1.Update();
                    }

                    item = _lstVarianceColumns.Where(param => param.BalanceTypePeriodMappingIntID == selectedVariance.VarianceColumn2).FirstOrDefault();
                    if (item != null)
                    {
                        this.cbxVarColumn2.SelectedItem = item;
                        this.cbxVarColumn2.Text = item.Name;
                        this.cbxVarColumn2.Update();
                    }
                    else
                    {
                        this.cbxVarColumn2.SelectedIndex = -1;
                        this.cbxVarColumn2.Update();
                    }

                    this.ckbxVarAbsolute.CheckState = selectedVariance.VarianceAbsolute;
                    this.txbxVarDThreshold.Text = selectedVariance.VarianceDT;
                    this.txbxVarPThreshold.Text = selectedVariance.VariancePT;

                    if (szinfo.VariancePercent)
                    {
                        this.txbxVarPThreshold.Enabled = true;
                        this.txbxVarDThreshold.Enabled = false;
                    }
                    else
                    {
                        this.txbxVarPThreshold.Enabled = false;
                        this.txbxVarDThreshold.Enabled = true;
                    }
                }
                else
                {
                    this.btnAddAll.Enabled = true;
                    this.btnAddOne.Enabled = true;
                    this.btnRemoveAll.Enabled = true;
                    this.btnRemoveOne.Enabled = true;

                    this.btnVarDelete.Enabled = false;
                    this.cbxVarColumn1.Text = string.Empty;
                    this.cbxVarColumn2.Text = string.Empty;
                    this.cbxVarColumn1.Enabled = false;
                    this.cbxVarColumn2.Enabled = false;
                    this.ckbxVarAbsolute.CheckState = CheckState.Unchecked;
                    this.ckbxVarAbsolute.Enabled = false;
                    this.txbxVarDThreshold.Text = string.Empty;
                    this.txbxVarDThreshold.Enabled = false;
                    this.txbxVarPThreshold.Text = string.Empty;
                    this.txbxVarPThreshold.Enabled = false;

                }
                // Set last, after every editor holds the row's values, so later edits go to this
                // row.
                _selectedVariance = szinfo;
                this.dtgvColumnOrder.Rows[idx].Selected = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ckbxAbsolute_CheckStateChanged(object sender, EventArgs e)
        {
            // CheckStateChanged and CheckedChanged both copy the box's state, so either event
            // keeps the edited variance in step.
            if (_selectedVariance != null)
            {
                _selectedVariance.VarianceAbsolute = this.ckbxVarAbsolute.CheckState;
            }
        }

        private void cbxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the left grid when the view changes. Outside edit mode _isPropWindow
            // alternates on every call: the flagged call only takes the selection into _viewID,
            // and the next call also stores it in _formatInfo.ViewIntID. In edit mode the first
            // call loads _formatInfo.ViewIntID, and later calls load the selection and store it.
            // Afterwards, with a view selected, the remove buttons follow whether anything is
            // chosen, and the add buttons follow whether any left row is still black.
            if (!_EditMode)
            {
                if (this._isPropWindow)
                {
                    if (this.cbxView.SelectedItem is ViewListInfo)
                    {
                        this._viewID = (this.cbxView.SelectedItem as ViewListInfo).ViewIntID;
                        this.SetupAvailableColumns(this._viewID);
                        _isPropWindow = false;
                    }
                }
                else
                {
                    if (this.cbxView.SelectedItem is ViewListInfo)
                    {
                        this._viewID = (this.cbxView.SelectedItem as ViewListInfo).ViewIntID;
                        this.SetupAvailableColumns(this._viewID);
                        _formatInfo.ViewIntID = this._viewID;
                    }
                    _isPropWindow = true;
                }
            }
            else
            {
                if (this._isPropWindow)
                {                        
                    // In edit mode the first call loads the saved view, not the combo box's
                    // selection, and does not touch the flag again afterwards.
                    this._viewID = this._formatInfo.ViewIntID;
                    this.SetupAvailableColumns(this._viewID);
                    _isPropWindow = false;
                }
                else
                {
                    ViewListInfo cbxViewSelItem = (this.cbxView.SelectedItem as ViewListInfo);
                    
                    if (cbxViewSelItem != null)
                    {
                        this.SetupAvailableColumns((cbxViewSelItem).ViewIntID);
                        _formatInfo.ViewIntID = cbxViewSelItem.ViewIntID;
                    }                                                
                }
            }

            //Format Column tab view dropdown change

            if (this.cbxView.SelectedItem is ViewListInfo)
            {
                // With nothing chosen, the remove buttons are disabled, and the add buttons are
                // set by the grey count below.
                if (this._formatInfo.ListSelectedColumns.Count > 0)
                {
                    this.btnRemoveAll.Enabled = true;
                    this.btnRemoveOne.Enabled = true;
                }
                else
                {
                    this.btnRemoveAll.Enabled = false;
                    this.btnRemoveOne.Enabled = false;

                    this.btnAddAll.Enabled = true;
                    this.btnAddOne.Enabled = true;
                }

                IEnumerable<DataGridViewRow> colorgridSetup =
                    (from DataGridViewRow x in this.dtgvColumnSetup.Rows
                     where (x.DefaultCellStyle.ForeColor == Color.LightGray)
                     select x);
                // Reloading the left grid greys rows only in edit mode, so outside it all-grey
                // means every row was chosen since the reload.
                if (this.dtgvColumnSetup.Rows.Count == colorgridSetup.Count())
                {
                    this.btnAddAll.Enabled = false;
                    this.btnAddOne.Enabled = false;
                }
                else
                {
                    this.btnAddAll.Enabled = true;
                    this.btnAddOne.Enabled = true;
                }
            }
        }

        private void FormatColumnsControl_Load(object sender, EventArgs e)
        {
            // Finishes setup once the control loads. It refreshes each chosen non-variance column
            // from its mapping row, greys the matching left row, copies that row's references and
            // sets every period. It then rebinds the right grid and rebuilds the variance
            // candidates from it, and outside edit mode reloads the saved or default set. Finally
            // it gives every variance in the grid an ID at or above the floor, raises
            // _maxVarianceID to the largest one so new variances never reuse an ID, and sets the
            // buttons.
            try
            {
                GaldalinTrace.WriteLine(@"FormatColumnsControl_Load : Edit Mode");

                foreach (SelectedColumnInfo o in _formatInfo.ListSelectedColumns)
                {
                    DataRow selectedColumnRow = null;
                    // -1 marks a column with no mapping. Variances are skipped because their IDs
                    // are not mapping rows.
                    if (o.BalanceTypePeriodMappingIntID != -1 && o.BalanceTypeIntID != Variance)
                    {
                        selectedColumnRow = _reportDAL.GetBalanceTypePeriodMappingRow(_trialBalanceIntID, 0, o.BalanceTypePeriodMappingIntID);
                        if (selectedColumnRow != null)
                        {
                            o.BalanceTypeIntID = Convert.ToInt16(selectedColumnRow["BalanceTypeIntID"]);
                            o.Abbrev = selectedColumnRow["Abbreviation"].ToString();
                            o.Name = selectedColumnRow["Description"].ToString();
                            o.Formula = selectedColumnRow["Formula"].ToString();
                            o.PriorPeriodNo = selectedColumnRow["PriorPeriodNo"] != DBNull.Value ? Convert.ToInt16(selectedColumnRow["PriorPeriodNo"]) : (short) 0;
                        }

                        var matchRowColumn = this.dtgvColumnSetup.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals((object) o.BalanceTypePeriodMappingIntID)).FirstOrDefault();
                        if (matchRowColumn != null)
                        {
                            matchRowColumn.DefaultCellStyle.ForeColor = Color.LightGray;
                            var availableColumn = matchRowColumn.DataBoundItem as BalanceTypePeriodMappingInfo;
                            o.LeftWpRefInfo = availableColumn.LeftWpRefInfo;
                            o.RightWpRefInfo = availableColumn.RightWpRefInfo;
                        }
                    }
                    // selectedColumnRow is declared for each column, so a variance row has no
                    // mapping row and gets the year-end date.
                    DateTime? prvPeriod = DateTime.MinValue;
                    if (selectedColumnRow != null && selectedColumnRow["PriorPeriodNo"] != DBNull.Value)
                    {
                        int priorPeriodNo = int.Parse(selectedColumnRow["PriorPeriodNo"].ToString());
                        prvPeriod = Convert.ToDateTime(UserColumn.CalculatePeriodDate(
                            _trialBalanceIntID,
                            (WorkpaperTypeInFund)
                            _formatInfo.ReportInfo.ReportGroup.TrialBalanceTypeIntID,
                            o.BalanceTypeIntID,
                            priorPeriodNo, _formatInfo.ReportInfo.BinderID));
                        o.Period = prvPeriod.Value.ToShortDateString();
                    }
                    else if (_formatInfo.ReportInfo.ReportGroup.TrialBalanceTypeIntID != 1 &&
                             o.BalanceTypePeriodMappingIntID == 1)
                    {
                        // With no prior period number, mapping ID 1 shows the binder start date
                        // when the trial balance type is not 1. Every other such column shows the
                        // year-end date.
                        o.Period = _formatInfo.BinderSTdate;
                    }
                    else
                    {
                        o.Period = _formatInfo.BinderYEdate;
                    }
                }

                // Bound only after every column has its values, so the grid shows the refreshed
                // names and periods.
                UpdateSelectedColumns();

                foreach (SelectedColumnInfo o in _formatInfo.ListSelectedColumns)
                {
                    DataGridViewRow matchRow =
                        dtgvColumnOrder.Rows.Cast<DataGridViewRow>().FirstOrDefault(
                            r => r.Cells["BalanceTypePeriodMappingIntID"].Value.Equals(o.BalanceTypePeriodMappingIntID));
                    if (matchRow != null)
                    {
                        BalanceTypePeriodMappingInfo i = matchRow.DataBoundItem as BalanceTypePeriodMappingInfo;
                        // Candidates come from the bound grid rows, so each appears once; journal
                        // entry types, variances and type-102 rows are left out.
                        if (i != null && !_lstluJournalEntryType.Contains(i.BalanceTypeIntID) && !_lstVarianceColumns.Contains(i)
                            && i.BalanceTypeIntID != Variance
                            && i.BalanceTypeIntID != 102)
                        {
                            this._lstVarianceColumns.Add(i);
                        }
                    }
                }
                UpdateVarianceControls();
                EnableVariance();
                // Outside edit mode the list just refreshed above is replaced by the saved or
                // default set.
                if (!_EditMode)
                {
                    SelectDefaultColumns();
                }

                if (_maxVarianceID < LowestMaxVariance)
                {
                    _maxVarianceID = Math.Max(LowestMaxVariance,
                                              _reportDAL.GetMaxBalanceTypePeriodMappingIntID(_trialBalanceIntID));
                }

                //Considers any previous variances on the existing binder to increment _maxVarianceID
                foreach (DataGridViewRow drow in this.dtgvColumnOrder.Rows)
                {
                    if (Convert.ToInt16(drow.Cells["BalanceTypeIntID"].Value) == Variance)
                    {
                        // Example with _maxVarianceID at 30000: a variance row with ID 12 is
                        // renumbered to 30001 and the counter becomes 30001, while a later row
                        // with 30010 keeps its ID and raises the counter to 30010.
                        short rowVarianceVal = Convert.ToInt16(drow.Cells["BalanceTypePeriodMappingIntID"].Value);
                        if (rowVarianceVal < LowestMaxVariance)
                        {
                            rowVarianceVal = Convert.ToInt16(Math.Max(LowestMaxVariance, _maxVarianceID + 1));
                            drow.Cells["BalanceTypePeriodMappingIntID"].Value = rowVarianceVal;
                        }

                        if (rowVarianceVal > _maxVarianceID)
                        {
                            _maxVarianceID = rowVarianceVal;
                        }
                    }
                }

                this.dtgvColumnSetup.ClearSelection();
                this.dtgvColumnOrder.ClearSelection();

                // With nothing chosen, the remove buttons are disabled; the add buttons are then
                // turned off only if every left row is grey.
                if (this._formatInfo.ListSelectedColumns.Count > 0)
                {
                    this.btnRemoveAll.Enabled = true;
                    this.btnRemoveOne.Enabled = true;
                }
                else
                {
                    this.btnRemoveAll.Enabled = false;
                    this.btnRemoveOne.Enabled = false;
                    this.btnAddAll.Enabled = true;
                    this.btnAddOne.Enabled = true;
                }

                IEnumerable<DataGridViewRow> colorgridSetup =
                (from DataGridViewRow x in this.dtgvColumnSetup.Rows
                 where (x.DefaultCellStyle.ForeColor == Color.LightGray)
                 select x);
                if (this.dtgvColumnSetup.Rows.Count == colorgridSetup.Count())
                {
                    this.btnAddAll.Enabled = false;
                    this.btnAddOne.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private void txbxVarDThreshold_Leave(object sender, EventArgs e)
        {
            // Stores the amount box's text in the edited variance, keeping only digits and the
            // decimal separator. Nothing is stored while no variance is being edited.
            try
            {
                if (_selectedVariance != null)
                {
                    _selectedVariance.VarianceDT = this.FilterVarianceThreshold(txbxVarDThreshold.Text);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txbxVarPThreshold_Leave(object sender, EventArgs e)
        {
            // Percent counterpart of the handler above; the filtered text goes into VariancePT.
            try
            {
                if (_selectedVariance != null)
                {
                    _selectedVariance.VariancePT = this.FilterVarianceThreshold(txbxVarPThreshold.Text);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ckbxVarAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into the edited variance; the CheckStateChanged handler
            // does the same.
            try
            {
                if (_selectedVariance != null)
                {
                    _selectedVariance.VarianceAbsolute = this.ckbxVarAbsolute.CheckState;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dtgvColumnOrder_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Rejects a name or abbreviation that another chosen column already uses, comparing
            // case-insensitively; the cell goes back to the value captured when it was entered.
            // The count includes the edited column itself, so editing to "cy" while another column
            // is "CY" counts 2 and is undone.
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;

            try
            {
                string curValue = dtgvColumnOrder[colIndex, rowIndex].Value.ToString().ToUpper();

                // Edits in any other column are accepted without a check.
                if (colIndex == TRIAL_BALANCE_COLUMN_ABBREV_INDEX)
                {
                    if (this._formatInfo.ListSelectedColumns.Where(w => w.Abbrev.ToUpper() == curValue).ToList().Count() > 1)
                    {
                        MessageBox.Show(ResourceHelper.GetString("ERROR_UNIQUE_COLUMN_ABBREV"), "Audit Workbench",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dtgvColumnOrder[colIndex, rowIndex].Value = _selectVarAbbrev;
                    }

                }
                else if (colIndex == TRIAL_BALANCE_COLUMN_NAME_INDEX)
                {
                    if (this._formatInfo.ListSelectedColumns.Where(w => w.Name.ToUpper() == curValue).ToList().Count() > 1)
                    {
                        MessageBox.Show(ResourceHelper.GetString("ERROR_UNIQUE_COLUMN_NAME"), "Audit Workbench",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        dtgvColumnOrder[colIndex, rowIndex].Value = _selectVarName;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dtgvColumnOrder_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Remembers the current abbreviation or name of the entered cell, for row indexes
                // above 0, so that CellEndEdit can restore it.
                int rowIndex = e.RowIndex;

                if (rowIndex > 0)
                {
                    int colIndex = e.ColumnIndex;

                    if (colIndex == TRIAL_BALANCE_COLUMN_ABBREV_INDEX)
                    {
                        _selectVarAbbrev = string.Empty;
                        _selectVarAbbrev = dtgvColumnOrder[colIndex, rowIndex].Value.ToString();

                    }
                    else if (colIndex == TRIAL_BALANCE_COLUMN_NAME_INDEX)
                    {
                        _selectVarName = string.Empty;
                        _selectVarName = dtgvColumnOrder[colIndex, rowIndex].Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txbxVarDThreshold_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Swallows every key while no variance is being edited, so nothing can be typed
                // into the box.
                if (_selectedVariance == null)
                {
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txbxVarPThreshold_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Same rule for the percent box.
                if (_selectedVariance == null)
                {
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string FilterVarianceThreshold(string thresholdValue)
        {
            // Keeps only digits and characters equal to the current decimal separator, in their
            // original order. With '.' as separator, "1,234.50" becomes "1234.50" and "-5%"
            // becomes "5". Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(thresholdValue))
            {
                return thresholdValue;
            }

            var condensedThresholdTextCollection = thresholdValue.ToCharArray().Where(c => (char.IsDigit(c) || (c.ToString().CompareTo(_decimalSeparator) == 0))).ToList();

            thresholdValue = string.Empty;

            foreach (var c in condensedThresholdTextCollection)
            {
                thresholdValue += c.ToString();
            }


            return thresholdValue;
        }

        private void txbxVarDThreshold_Validating(object sender, CancelEventArgs e)
        {
            // Empty text is accepted as is, which leaves the threshold blank.
            if (string.IsNullOrEmpty(txbxVarDThreshold.Text))
            {
                return;
            }

            double checkCurrent;

            // Parsed as a double under the current culture, which accepts group separators: with
            // ',' as group separator, "1,000" passes and is then stored as "1000".
            if (!double.TryParse(txbxVarDThreshold.Text, out checkCurrent))
            {
                MessageBox.Show(RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French ? ResourceHelper.GetString("ERROR_Report_Decimal_Value_French") :
                   ResourceHelper.GetString("ERROR_Report_Decimal_Value"),
                   "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps focus in the box until the text parses or is emptied. The text
                // is stripped to digits and separator, and the caret goes to the end.
                e.Cancel = true;
                txbxVarDThreshold.Text = this.FilterVarianceThreshold(txbxVarDThreshold.Text);
                txbxVarDThreshold.Select(txbxVarDThreshold.Text.Length, 0);
                return;
            }
            txbxVarDThreshold.Text = this.FilterVarianceThreshold(txbxVarDThreshold.Text);
        }

        private void txbxVarPThreshold_Validating(object sender, CancelEventArgs e)
        {
            // Percent counterpart of txbxVarDThreshold_Validating, with the percent error message.
            if (string.IsNullOrEmpty(txbxVarPThreshold.Text))
            {
                return;
            }

            double checkCurrent;

            if (!double.TryParse(txbxVarPThreshold.Text, out checkCurrent))
            {
                MessageBox.Show(RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French ? ResourceHelper.GetString("ERROR_Report_Pect_Value_French") :
                   ResourceHelper.GetString("ERROR_Report_Pect_Value"),
                   "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                txbxVarPThreshold.Text = this.FilterVarianceThreshold(txbxVarPThreshold.Text);
                txbxVarPThreshold.Select(txbxVarPThreshold.Text.Length, 0);
                return;
            }
            txbxVarPThreshold.Text = this.FilterVarianceThreshold(txbxVarPThreshold.Text);
        }
    }
}
