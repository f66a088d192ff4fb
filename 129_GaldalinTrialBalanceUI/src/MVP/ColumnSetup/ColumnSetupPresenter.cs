/*
 * Drives a column-setup screen: it lists trial balances, their views and balance types, and lets
 * the user move columns into a view, reorder them, add or delete variance columns, and pick each
 * column's SumOf/Between and And operands. Control enters through the public Handle methods, which
 * copy the View's selection into the Model, pass request objects to _entityContext.RequestSink,
 * and then refresh only the parts of the View that changed. The three view-model lists kept in
 * fields are rebuilt when a view is chosen and shared across handlers, so a cell edit in one grid
 * can refresh matching rows in the others. Selections build on each other in order: trial balance,
 * then view, then balance type, then columns, and each later step reads Model fields set by the
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Microsoft.VisualBasic;

using PostSharp.Patterns.Diagnostics;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.MVP.Tbview;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
    /// <summary>
    /// The PostSharp Log aspect traces method calls. The presenter owns the Model, which it
    /// disposes, and keeps the view-model lists below so that every edit, move and add works on the
    /// same rows the grids show.
    /// </summary>
    [Log]
    public class ColumnSetupPresenter : GenericBasePresenter<ColumnSetupModel, IColumnSetupView>, IDisposable
    {
        /// <summary>
        /// Used only through its RequestSink, which receives every change this presenter makes to
        /// columns, view columns and formulas.
        /// </summary>
        [NotNull]
        private readonly IContext _entityContext;
        /// <summary>
        /// Loaded for the chosen workpaper in HandleTrialBalanceChanged and queried when a
        /// SumOf/Between value is validated.
        /// </summary>
        [NotNull]
        private readonly ITBQuickLinkUpdate _quickLinkUpdate;

        /// <summary>
        /// Balance-type choices, rebuilt by RefreshView_BalanceTypes; RefreshViewModels searches it
        /// when a column's name changes.
        /// </summary>
        private BindingList<BalanceTypeColumnSetupViewModel> _balanceTypeViewModels;
        /// <summary>
        /// Rows of the selected view; rebuilt on every view change, and its ListChanged event turns
        /// cell edits into requests.
        /// </summary>
        private BindingList<ViewColumnColumnSetupViewModel> _viewColumnViewModels;
        /// <summary>
        /// Columns that can serve as SumOf/Between or And operands; editors work on filtered
        /// clones, and this unfiltered list is put back when they close.
        /// </summary>
        private FilterableBindingList<ColumnColumnSetupViewModel> _sumOfBetweenAndColumns;

        /// <summary>
        /// Only stores dependencies; none of the lists exist until the refresh methods run, which
        /// is why RefreshViewModels checks them for null.
        /// </summary>
        public ColumnSetupPresenter(ICommandContext commandContext, IContext entityContext,
            ITBQuickLinkUpdate quicklinkUpdate, ColumnSetupModel model, IColumnSetupView view)
            : base(commandContext, model, view)
        {
            _entityContext = entityContext;
            _quickLinkUpdate = quicklinkUpdate;
        }

        /// <summary>
        /// Only Model is disposed here.
        /// </summary>
        public void Dispose()
        {
            Model.Dispose();
        }

        /// <summary>
        /// The view captured first is written back to both View and Model after the trial-balance
        /// list is reloaded, so reloading cannot leave a different view selected.
        /// </summary>
        public void RefreshView()
        {
            var tbview = Model.Tbview;

            RefreshView_TrialBalances();

            View.Tbview = tbview;

            Model.Tbview = tbview;

            // SetTbView receives the same view once View.Tbview and Model.Tbview agree on it.
            View.SetTbView(tbview);
        }

        /// <summary>
        /// Lists every workpaper that is not in the trash, ordered by Index and then by Name, each
        /// wrapped as a trial balance with a column-setup view model.
        /// </summary>
        private void RefreshView_TrialBalances()
        {
            var trialBalance = Model.TrialBalance;
            var tbvms = CommandContext.Binder.GetTrialBalanceWorkpapers()
                                              .Where(tb => !tb.IsTrash)
                                              .OrderBy(tb => tb.Index)
                                              .ThenBy(tb => tb.Name)
                                              .Select(tb => tb.GetAsTrialBalance())
                                              .Select(tb => new TrialBalanceColumnSetupViewModel(tb))
                                              .ToList();

            View.TrialBalances = tbvms;
            // First throws if Model.TrialBalance is not among the listed workpapers, so the
            // current trial balance must not be in the trash.
            View.TrialBalance = tbvms.First(tbvm => tbvm.TrialBalance == trialBalance);
        }

        private void RefreshView_Views()
        {
            var tbview = Model.Tbview;

            // Views are ordered by Id, and the current Model.Tbview is reselected afterwards.
            View.Tbviews = Model.TrialBalance.Tbviews.OrderBy(vl => vl.Id).ToList();

            View.Tbview = tbview;
        }

        private void RefreshView_BalanceTypes()
        {
            // The first entry is built with a null column and is always present, so the list has
            // at least one item; GetColumnsByBalanceType treats a null Model.BalanceType as the
            // current-period case.
            _balanceTypeViewModels = new BindingList<BalanceTypeColumnSetupViewModel>
            {
                new BalanceTypeColumnSetupViewModel(Model.TrialBalance, null)
            };

            foreach (var bt in GetBalanceTypes())
            {
                _balanceTypeViewModels.Add(new BalanceTypeColumnSetupViewModel(Model.TrialBalance, bt));
            }

            View.BalanceTypes = _balanceTypeViewModels;
            // Each rebuild resets the selection to that first entry.
            View.BalanceType = _balanceTypeViewModels.First();
        }

        private IEnumerable<IColumnEntity> GetBalanceTypes()
        {
            // Consolidated is tested before write-up, so a trial balance flagged as both takes the
            // consolidated list.
            if (Model.TrialBalance.IsConsolidated)
            {
                return GetBalanceTypes_Consolidated();
            }
            else if (Model.TrialBalance.IsWriteUp)
            {
                return GetBalanceTypes_Writeup();
            }
            else return GetBalanceTypes_StandardOrFund();
        }

        private IEnumerable<IColumnEntity> GetBalanceTypes_Consolidated()
        {
            // Each balance type is represented by its current-period column (PriorPeriodNo 0);
            // columns without a PriorPeriod are excluded rather than failing the test.
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where (c.BalanceType.Category == BalanceTypeCategory.Workpaper ||
                                 c.BalanceType.Category == BalanceTypeCategory.Standard) &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                          orderby c.BalanceType.BalanceTypeIntId
                          select c;

            return columns;
        }

        private IEnumerable<IColumnEntity> GetBalanceTypes_Writeup()
        {
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where c.BalanceType.Category == BalanceTypeCategory.Standard &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                          orderby c.BalanceType.BalanceTypeIntId
                          select c;

            return columns;
        }

        private IEnumerable<IColumnEntity> GetBalanceTypes_StandardOrFund()
        {
            // Unlike the other two kinds, balance types with BalanceTypeIntId below 3 are excluded
            // here: ids 1 and 2 are dropped, 3 is kept.
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where c.BalanceType.Category == BalanceTypeCategory.Standard &&
                                c.BalanceType.BalanceTypeIntId >= 3 &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                          orderby c.BalanceType.BalanceTypeIntId
                          select c;

            return columns;
        }

        private void RefreshView_Columns()
        {
            // Referenced-detail and formula columns are never offered for moving into the view.
            // The Right button is refreshed because the list, and with it the selection, has
            // changed.
            View.Columns = GetColumnsByBalanceType()
                .Where(c => c.BalanceType.Category != BalanceTypeCategory.ReferencedDetail &&
                            c.BalanceType.Category != BalanceTypeCategory.Formula);

            RefreshView_Right(View.SelectedColumns);
        }

        /// <summary>
        /// Any chosen balance type lists its prior-period columns; with none chosen, the
        /// current-period columns are listed by trial-balance kind, consolidated before write-up.
        /// </summary>
        public IEnumerable<IColumnEntity> GetColumnsByBalanceType()
        {
            if (Model.BalanceType != null)
            {
                return GetColumns_Comparative();
            }
            else if (Model.TrialBalance.IsConsolidated)
            {
                return GetColumns_Consolidated();
            }
            else if (Model.TrialBalance.IsWriteUp)
            {
                return GetColumns_Writeup();
            }
            else return GetColumns_StandardOrFund();
        }

        private IEnumerable<IColumnEntity> GetColumns_Comparative()
        {
            IEnumerable<IColumnEntity> columns;

            // In a consolidated trial balance, a balance-type column with an Id above 9999 lists
            // the columns whose ReferencedId points at it. Otherwise columns of the same balance
            // type with PriorPeriodNo above 0 are listed, and consolidated trial balances drop
            // those carrying a ReferencedId. HandleBalanceTypeChanged sets Model.BalanceType from
            // View.BalanceType before this runs, so both branches see the same choice.
            if (Model.TrialBalance.IsConsolidated && View.BalanceType.Column.Id > 9999)
            {
                columns = from c in Model.TrialBalance.Columns
                          where c.ReferencedId == View.BalanceType.Column.Id
                          orderby c.Id
                          select c;
            }
            else
            {
                columns = from c in Model.TrialBalance.Columns.ToList()
                          where c.BalanceType == Model.BalanceType &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo > 0 &&
                                (!Model.TrialBalance.IsConsolidated || !c.ReferencedId.HasValue)
                          orderby c.Id
                          select c;
            }

            return columns;
        }

        private IEnumerable<IColumnEntity> GetColumns_Consolidated()
        {
            // Sorting on the workpaper test descending puts workpaper columns first and then
            // orders by Id, so a workpaper column with Id 12 comes before a standard column with
            // Id 3.
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where (c.BalanceType.Category == BalanceTypeCategory.Workpaper ||
                                c.BalanceType.Category == BalanceTypeCategory.Standard ||
                                c.BalanceType.Category == BalanceTypeCategory.Consolidated) &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                          orderby c.BalanceType.Category == BalanceTypeCategory.Workpaper descending, c.Id
                          select c;

            return columns;
        }

        private IEnumerable<IColumnEntity> GetColumns_Writeup()
        {
            // Write-up also offers consolidated-category columns, not just standard ones.
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where (c.BalanceType.Category == BalanceTypeCategory.Standard ||
                                c.BalanceType.Category == BalanceTypeCategory.Consolidated) &&
                                c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                          orderby c.Id
                          select c;

            return columns;
        }

        private IEnumerable<IColumnEntity> GetColumns_StandardOrFund()
        {
            // Id > 2 drops the first two column ids, so only ids 3 and up are offered.
            var columns = from c in Model.TrialBalance.Columns.ToList()
                          where (c.BalanceType.Category == BalanceTypeCategory.Standard ||
                                c.BalanceType.Category == BalanceTypeCategory.Consolidated) &&
                                c.Id > 2 && c.PriorPeriod != null &&
                                c.PriorPeriod.PriorPeriodNo == 0 
                          orderby c.Id
                          select c;

            return columns;
        }

        private void RefreshView_SumOfBetweenAndColumns()
        {
            // Operands come first from the view's own standard and consolidated columns in view
            // order, then from the remaining current-period columns of the trial balance in Id
            // order.
            var sumOfBetweenColumns = new List<IColumnEntity>();
            {
                sumOfBetweenColumns.AddRange(from vc in Model.Tbview.ViewColumns
                                             where vc.Column.BalanceType.Category == BalanceTypeCategory.Standard ||
                                             vc.Column.BalanceType.Category == BalanceTypeCategory.Consolidated
                                             orderby vc.Sequence
                                             select vc.Column);

                // Because orderby buffers its input, the whole where clause runs before anything
                // is appended, so All compares each candidate only with the columns taken from the
                // view and no column appears twice. Column Id 1 is left out unless the trial
                // balance is write-up or consolidated.
                sumOfBetweenColumns.AddRange(from c in Model.TrialBalance.Columns
                                             where sumOfBetweenColumns.All(cc => cc != c) &&
                                                   (c.Id != 1 ||
                                                    Model.TrialBalance.IsWriteUp ||
                                                    Model.TrialBalance.IsConsolidated) &&
                                                   (c.BalanceType.Category == BalanceTypeCategory.Standard ||
                                                    c.BalanceType.Category == BalanceTypeCategory.Consolidated) &&
                                                   c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == 0
                                             orderby c.Id
                                             select c);
            }

            // Wrapped in a FilterableBindingList so editors can clone it and add filters without
            // rebuilding it.
            _sumOfBetweenAndColumns = new FilterableBindingList<ColumnColumnSetupViewModel>
                (sumOfBetweenColumns.Select(c => new ColumnColumnSetupViewModel(c)).ToList());

            View.SumOfBetweenAndColumns = _sumOfBetweenAndColumns;
        }

        private void RefreshView_ViewColumns()
        {
            // Only standard, consolidated, formula and workpaper columns become rows, ordered by
            // their sequence in the view.
            _viewColumnViewModels = new BindingList<ViewColumnColumnSetupViewModel>(
                Model.Tbview.ViewColumns.Where(vc => vc.Column.BalanceType.Category == BalanceTypeCategory.Standard ||
                                                     vc.Column.BalanceType.Category == BalanceTypeCategory.Consolidated ||
                                                     vc.Column.BalanceType.Category == BalanceTypeCategory.Formula ||
                                                     vc.Column.BalanceType.Category == BalanceTypeCategory.Workpaper)
                                        .OrderBy(vc => vc.Sequence)
                                        .Select(vc => new ViewColumnColumnSetupViewModel(vc))
                                        .ToList<ViewColumnColumnSetupViewModel>());

            // Each rebuilt list gets its own subscription, so edits to the new rows reach
            // HandleViewColumnListChanged.
            _viewColumnViewModels.ListChanged += HandleViewColumnListChanged;

            View.ViewColumns = _viewColumnViewModels;

            // Grid editing follows the read-only state of the trial balance.
            View.EnableViewColumnsEditing(!Model.IsTrialBalanceReadOnly);
        }

        /// <summary>
        /// After a Name or Abbreviation edit, refreshes every other row that shows the same column:
        /// matching operand entries, matching balance-type entries, and view rows whose AndId or
        /// SumOfBetweenId points at it, which redisplay their operand text.
        /// </summary>
        private void RefreshViewModels(ViewColumnColumnSetupViewModel viewModel, string field)
        {
            var viewColumn = viewModel;

            // These lists are built only by the refresh methods, so any of them may still be null.
            if (_sumOfBetweenAndColumns != null)
            {
                foreach (var svm in _sumOfBetweenAndColumns.Where(c => c.Id == viewColumn.Id))
                {
                    svm.Refresh(field);
                }
            }

            if (_balanceTypeViewModels != null)
            {
                // The balance-type entry built with a null column is skipped by the null test.
                foreach (var btvm in _balanceTypeViewModels.Where(bt => bt.Column != null && bt.Column.Id == viewColumn.Id))
                {
                    btvm.Refresh(field);
                }
            }

            if (_viewColumnViewModels != null)
            {
                foreach (var svm in _viewColumnViewModels.Where(vc => vc.AndId == viewColumn.Id))
                {
                    svm.Refresh(ViewColumnColumnSetupViewModelField.AndId.ToString());
                }

                foreach (var svm in _viewColumnViewModels.Where(vc => vc.SumOfBetweenId == viewColumn.Id))
                {
                    svm.Refresh(ViewColumnColumnSetupViewModelField.SumOfBetweenId.ToString());
                }
            }

            View.RefreshColumnText(viewColumn);
        }

        private void RefreshView_Right(IEnumerable<IColumnEntity> selectedColumns)
        {
            // Right is enabled only when something is selected and the trial balance can be
            // edited.
            View.EnableRight(!Model.IsTrialBalanceReadOnly && selectedColumns.Any());
        }

        private void RefreshView_Left(ViewColumnColumnSetupViewModel selectedViewColumn)
        {
            View.EnableLeft(!Model.IsTrialBalanceReadOnly && selectedViewColumn != null);
        }

        private void RefreshView_Up(ViewColumnColumnSetupViewModel selectedViewColumn)
        {
            // Up is disabled for the row with the lowest sequence. This needs
            // _viewColumnViewModels to be built, which happens once a view has been chosen.
            View.EnableUp(!Model.IsTrialBalanceReadOnly && selectedViewColumn != null &&
                          selectedViewColumn != _viewColumnViewModels.OrderBy(vm => vm.Sequence).First());
        }

        private void RefreshView_Down(ViewColumnColumnSetupViewModel selectedViewColumn)
        {
            // Down is disabled for the row with the highest sequence.
            View.EnableDown(!Model.IsTrialBalanceReadOnly && selectedViewColumn != null &&
                            selectedViewColumn != _viewColumnViewModels.OrderBy(vm => vm.Sequence).Last());
        }

        private void RereshView_AddVariance()
        {
            // A variance needs two operand columns, so adding one is enabled only when more than
            // one row is neither consolidated nor formula; with one standard row and one formula
            // row the count is 1 and the button stays off.
            View.EnableAddVariance(!Model.IsTrialBalanceReadOnly && _viewColumnViewModels.Count(vc => vc.ViewColumn.Column.BalanceType.Category != BalanceTypeCategory.Consolidated &&
                                                                                                      vc.ViewColumn.Column.BalanceType.Category != BalanceTypeCategory.Formula) > 1);
        }

        private void RefreshView_DeleteVariance(ViewColumnColumnSetupViewModel selectedViewColumn)
        {
            // Only variance columns can be deleted through this button; balance columns leave the
            // view through Move Left.
            View.EnableDeleteVariance(!Model.IsTrialBalanceReadOnly && selectedViewColumn != null &&
                                      selectedViewColumn.ViewColumn.Column.VarianceType != VarianceType.NoVariance);
        }

        public void HandleTrialBalanceChanged()
        {
            // RepairFormulas runs only when the trial balance is editable, because it sends update
            // requests. Quick-link info for the new workpaper is loaded before the view list is
            // refreshed.
            Model.TrialBalance = View.TrialBalance.TrialBalance;

            if (!Model.IsTrialBalanceReadOnly)
            {
                RepairFormulas(Model.TrialBalance);
            }
            _quickLinkUpdate.LoadQuickUpdateInfo(CommandContext.BinderGuid, Model.TrialBalance.WorkpaperGuid);

            RefreshView_Views();
        }

        public void HandleTbviewChanged()
        {
            // Order matters: the view-column rows are built before the operand list and before
            // AddVariance, which counts those rows and whose filters later read them.
            Model.Tbview = View.Tbview;

            RefreshView_BalanceTypes();
            RefreshView_ViewColumns();
            RefreshView_SumOfBetweenAndColumns();
            RereshView_AddVariance();
        }

        public void HandleBalanceTypeChanged()
        {
            // Changing balance type swaps the left-hand list between current-period and
            // prior-period columns.
            Model.BalanceType = View.BalanceType.BalanceType;

            RefreshView_Columns();
        }

        public void HandleColumnsChanged()
        {
            RefreshView_Right(View.SelectedColumns);
        }

        public void HandleViewColumnsChanged()
        {
            // Left, Up, Down and Delete Variance all depend only on the single selected row.
            var selectedViewColumn = View.SelectedViewColumn;

            RefreshView_Left(selectedViewColumn);
            RefreshView_Up(selectedViewColumn);
            RefreshView_Down(selectedViewColumn);
            RefreshView_DeleteVariance(selectedViewColumn);
        }

        /// <summary>
        /// Validates a grid edit before it is accepted; field names that are not
        /// ViewColumnColumnSetupViewModelField members, and fields with no rule, pass.
        /// </summary>
        public ValidationResult HandleViewColumnsValidate(ViewColumnColumnSetupViewModel viewModel,
           string field, object value)
        {
            ViewColumnColumnSetupViewModelField temp;

            if (!Enum.TryParse(field, out temp))
            {
                return new ValidationResult();
            }

            var column = viewModel.ViewColumn.Column;
            var fieldType = temp;

            switch (fieldType)
            {
                case ViewColumnColumnSetupViewModelField.Name:
                case ViewColumnColumnSetupViewModelField.Abbreviation:
                    return HandleColumnValidateUpdate(viewModel, fieldType, value);

                case ViewColumnColumnSetupViewModelField.SumOfBetweenId:
                    // SumOf/Between edits are refused when the quick-link check returns ccDynaBad
                    // for this view and column; the check is given the view and column ids, not
                    // the proposed value.
                    if (_quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.ccGarretOffsetSpecialSum,
                                                        -1, (int)Model.Tbview.Id, (int)viewModel.ViewColumn.Column.Id)
                         == TBQuickLinkUpdate.EnumDynaCheckResult.ccDynaBad)
                    {
                        return new ValidationResult("SumOf/Between", "Prevent Dynalink from breaking");
                    }
                    else
                    {
                        return new ValidationResult();
                    }

                default:
                    return new ValidationResult();
            }
        }

        /// <summary>
        /// Builds the same request as HandleColumnUpdateRequest but puts the pending value in place
        /// of the field being edited and keeps the row's current value for the other. Editing
        /// Abbreviation to "X" sends Abbreviation "X" and the row's present Name as Description.
        /// The verdict is read back from request.Result after the sink handles it.
        /// </summary>
        private ValidationResult HandleColumnValidateUpdate(ViewColumnColumnSetupViewModel viewModel, ViewColumnColumnSetupViewModelField field,
            object value)
        {
            var request = new ColumnUpdateValidateRequest
            {
                UpdateRequest = new ColumnUpdateRequest
                {
                    BinderGuid = Model.TrialBalance.BinderGuid,
                    WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                    Id = viewModel.ViewColumn.Column.Id,
                    ReferencedId = viewModel.ViewColumn.Column.ReferencedId,
                    BalanceTypeId = viewModel.ViewColumn.Column.BalanceType.BalanceTypeIntId,
                    PriorPeriodNumber = viewModel.ViewColumn.Column.PriorPeriodNumber,
                    Abbreviation = field == ViewColumnColumnSetupViewModelField.Abbreviation ? (string)value : viewModel.Abbreviation,
                    Description = field == ViewColumnColumnSetupViewModelField.Name ? (string)value : viewModel.Name,
                    Formula = viewModel.ViewColumn.Column.Formula
                }
            };

            _entityContext.RequestSink.Handle(request);

            return request.Result;
        }

        /// <summary>
        /// Decides whether a cell may open an editor; fields that are not members of
        /// ViewColumnColumnSetupViewModelField never may.
        /// </summary>
        public bool HandleViewColumnsShowingEditor(string field)
        {
            ViewColumnColumnSetupViewModelField temp;

            if (!Enum.TryParse(field, out temp))
            {
                return false;
            }

            // Ids not defined in ColumnId become -1, which matches none of the ids tested below.
            // View.SelectedViewColumn must not be null here.
            var selectedColumnId =
                (ColumnId)(Enum.IsDefined(typeof(ColumnId), (int)View.SelectedViewColumn.ViewColumn.Column.Id)
                                ? View.SelectedViewColumn.ViewColumn.Column.Id
                                : -1);

            switch (temp)
            {
                case ViewColumnColumnSetupViewModelField.SumOfBetweenId:
                    // Balance columns get a SumOf/Between editor only when they are one of the
                    // listed ids; FilterSumOfBetweenAndForBalance limits their choices.
                    return View.SelectedViewColumn.ViewColumn.Column.VarianceType == VarianceType.NoVariance
                        && (selectedColumnId == ColumnId.PriorPeriodAdjustments ||
                        selectedColumnId == ColumnId.JournalEntries ||
                        selectedColumnId == ColumnId.ColumnB ||
                        selectedColumnId == ColumnId.ColumnC ||
                        selectedColumnId == ColumnId.ColumnD);

                case ViewColumnColumnSetupViewModelField.AndId:
                    // And can be edited on any balance column, not only the listed ones.
                    return View.SelectedViewColumn.ViewColumn.Column.VarianceType == VarianceType.NoVariance;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Supplies the editor's list: balance columns get the per-column operand filter, variance
        /// columns and every And cell get the variance filter, and other fields get null.
        /// </summary>
        public void HandleViewColumnsShownEditor(string field, out object datasource)
        {
            ViewColumnColumnSetupViewModelField type;

            datasource = null;

            if (!Enum.TryParse(field, out type))
            {
                return;
            }

            switch (type)
            {
                case ViewColumnColumnSetupViewModelField.SumOfBetweenId:
                    datasource = View.SelectedViewColumn.ViewColumn.Column.VarianceType == VarianceType.NoVariance
                        ? FilterSumOfBetweenAndForBalance()
                        : FilterSumOfBetweenAndForVariance();
                    break;

                case ViewColumnColumnSetupViewModelField.AndId:
                    datasource = FilterSumOfBetweenAndForVariance();
                    break;
            }
        }

        private object FilterSumOfBetweenAndForVariance()
        {
            // Filters a clone so the shared operand list stays whole. Only columns that are rows
            // of the current view and are not consolidated remain.
            var filteredSumOfBetweenAndColumns = _sumOfBetweenAndColumns.Clone();
            {
                filteredSumOfBetweenAndColumns.AddFilter(new BindingListFilter<ColumnColumnSetupViewModel>
                {
                    FieldName = "Id",
                    Filter =
                        (model, s) => _viewColumnViewModels.Any(
                            vc => vc.Id == model.Id &&
                                   model.Column.BalanceType.Category != BalanceTypeCategory.Consolidated)
                });

                filteredSumOfBetweenAndColumns.Filter = "Id=0";
            }

            return filteredSumOfBetweenAndColumns;
        }

        /// <summary>
        /// Each listed balance column may only use the ids named in its case:
        /// PriorPeriodAdjustments may use EndingBalanceAdjusted or ColumnA, JournalEntries also
        /// PriorPeriodAdjustments, ColumnB nine ids, ColumnC those plus ColumnB, and ColumnD those
        /// plus ColumnB and ColumnC. So ColumnC may pick ColumnB but not ColumnD, and any other
        /// selected id gets an empty list.
        /// </summary>
        private object FilterSumOfBetweenAndForBalance()
        {
            var selectedColumnId =
                (ColumnId)(Enum.IsDefined(typeof(ColumnId), (int)View.SelectedViewColumn.ViewColumn.Column.Id)
                                ? View.SelectedViewColumn.ViewColumn.Column.Id
                                : -1);

            var filteredSumOfBetweenAndColumns = _sumOfBetweenAndColumns.Clone();
            {
                filteredSumOfBetweenAndColumns.AddFilter(new BindingListFilter<ColumnColumnSetupViewModel>
                {
                    FieldName = "Id",
                    Filter =
                        (model, s) =>
                        {
                            // Operand ids outside ColumnId become -1 and so match no allowed id.
                            var modelColumnId =
                                (ColumnId) (Enum.IsDefined(typeof (ColumnId), (int)model.Column.Id) ? model.Column.Id : -1);

                            switch (selectedColumnId)
                            {
                                case ColumnId.PriorPeriodAdjustments:
                                    return modelColumnId == ColumnId.EndingBalanceAdjusted || modelColumnId == ColumnId.ColumnA;

                                case ColumnId.JournalEntries:
                                    return modelColumnId == ColumnId.EndingBalanceAdjusted || modelColumnId == ColumnId.ColumnA ||
                                           modelColumnId == ColumnId.PriorPeriodAdjustments;

                                case ColumnId.ColumnB:
                                    return modelColumnId == ColumnId.BeginningBalance ||
                                           modelColumnId == ColumnId.EndingBalance ||
                                           modelColumnId == ColumnId.EndingBalanceAdjusted ||
                                           modelColumnId == ColumnId.ColumnA ||
                                           modelColumnId == ColumnId.PriorPeriodAdjustments ||
                                           modelColumnId == ColumnId.JournalEntries ||
                                           modelColumnId == ColumnId.ColumnE ||
                                           modelColumnId == ColumnId.ColumnF ||
                                           modelColumnId == ColumnId.ColumnG;

                                case ColumnId.ColumnC:
                                    return modelColumnId == ColumnId.BeginningBalance ||
                                           modelColumnId == ColumnId.EndingBalance ||
                                           modelColumnId == ColumnId.EndingBalanceAdjusted ||
                                           modelColumnId == ColumnId.ColumnA ||
                                           modelColumnId == ColumnId.PriorPeriodAdjustments ||
                                           modelColumnId == ColumnId.JournalEntries ||
                                           modelColumnId == ColumnId.ColumnE ||
                                           modelColumnId == ColumnId.ColumnF ||
                                           modelColumnId == ColumnId.ColumnG ||
                                           modelColumnId == ColumnId.ColumnB;

                                case ColumnId.ColumnD:
                                    return modelColumnId == ColumnId.BeginningBalance ||
                                           modelColumnId == ColumnId.EndingBalance ||
                                           modelColumnId == ColumnId.EndingBalanceAdjusted ||
                                           modelColumnId == ColumnId.ColumnA ||
                                           modelColumnId == ColumnId.PriorPeriodAdjustments ||
                                           modelColumnId == ColumnId.JournalEntries ||
                                           modelColumnId == ColumnId.ColumnE ||
                                           modelColumnId == ColumnId.ColumnF ||
                                           modelColumnId == ColumnId.ColumnG ||
                                           modelColumnId == ColumnId.ColumnB ||
                                           modelColumnId == ColumnId.ColumnC;

                                default:
                                    return false;
                            }
                        }
                });

                filteredSumOfBetweenAndColumns.Filter = "Id=0";
            }

            return filteredSumOfBetweenAndColumns;
        }

        /// <summary>
        /// When an operand editor closes, the unfiltered operand list is given back to the View in
        /// place of the filtered clone.
        /// </summary>
        public void HandleViewColumnsHiddenEditor(string field)
        {
            ViewColumnColumnSetupViewModelField type;

            if (!Enum.TryParse(field, out type))
            {
                return;
            }

            switch (type)
            {
                case ViewColumnColumnSetupViewModelField.AndId:
                case ViewColumnColumnSetupViewModelField.SumOfBetweenId:
                    View.SumOfBetweenAndColumns = _sumOfBetweenAndColumns;
                    break;
            }
        }

        /// <summary>
        /// Only ItemChanged is handled; the add and remove paths update the list and send their own
        /// requests.
        /// </summary>
        private void HandleViewColumnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    // NewIndex locates the edited row and the property name says which field
                    // changed.
                    HandleViewColumnUpdate(_viewColumnViewModels[e.NewIndex], e.PropertyDescriptor.Name);
                    break;
            }
        }

        private void HandleViewColumnUpdate(ViewColumnColumnSetupViewModel viewModel, string field)
        {
            ViewColumnColumnSetupViewModelField type;

            if (!Enum.TryParse(field, out type))
            {
                return;
            }

            switch (type)
            {
                // Name and Abbreviation are saved first, then other rows showing the column are
                // refreshed with the saved text.
                case ViewColumnColumnSetupViewModelField.Name:
                case ViewColumnColumnSetupViewModelField.Abbreviation:
                    HandleColumnUpdateRequest(viewModel);
                    RefreshViewModels(viewModel, field);
                    break;

                case ViewColumnColumnSetupViewModelField.Sequence:
                    HandleViewColumnUpdateRequest(viewModel);
                    break;

                case ViewColumnColumnSetupViewModelField.LeftWpRef:
                    // The new flag value decides whether the workpaper-reference column on that
                    // side is shown or hidden.
                    HandleWpRefUpdate(viewModel, viewModel.LeftWpRef, true);
                    break;

                case ViewColumnColumnSetupViewModelField.RightWpRef:
                    HandleWpRefUpdate(viewModel, viewModel.RightWpRef, false);
                    break;

                case ViewColumnColumnSetupViewModelField.SumOfBetweenId:
                    // Nothing is sent when the row's id already equals the stored operand, so a
                    // value written back by the handlers below is not saved twice.
                    if (viewModel.ViewColumn.Column.SumOfBetween == null ||
                        viewModel.SumOfBetweenId != viewModel.ViewColumn.Column.SumOfBetween.Id)
                    {
                        HandleSumOfBetweenUpdate(viewModel);
                    }
                    break;

                case ViewColumnColumnSetupViewModelField.AndId:
                    if (viewModel.ViewColumn.Column.And == null ||
                        viewModel.AndId != viewModel.ViewColumn.Column.And.Id)
                    {
                        HandleAndUpdate(viewModel);
                    }
                    break;

                // Toggling Absolute keeps the operands but changes the variance type.
                case ViewColumnColumnSetupViewModelField.Absolute:
                    HandleFormulaUpdate(viewModel);
                    break;
            }
        }

        private void HandleColumnUpdateRequest(ViewColumnColumnSetupViewModel viewModel)
        {
            // Sends the row's current Name and Abbreviation while keeping the column's id, balance
            // type, prior period and formula as they are.
            var request = new ColumnUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                Id = viewModel.ViewColumn.Column.Id,
                ReferencedId = viewModel.ViewColumn.Column.ReferencedId,
                BalanceTypeId = viewModel.ViewColumn.Column.BalanceType.BalanceTypeIntId,
                PriorPeriodNumber = viewModel.ViewColumn.Column.PriorPeriodNumber,
                Abbreviation = viewModel.Abbreviation,
                Description = viewModel.Name,
                Formula = viewModel.ViewColumn.Column.Formula
            };

            _entityContext.RequestSink.Handle(request);
        }

        private void HandleViewColumnUpdateRequest(ViewColumnColumnSetupViewModel viewModel)
        {
            // Saves one row's position; RepairSequences uses the same request for
            // workpaper-reference columns.
            var request = new ViewColumnUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = viewModel.ViewColumn.Column.Id,
                Sequence = viewModel.Sequence
            };

            _entityContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Showing or hiding a workpaper-reference column adds or frees a slot beside the row, so
        /// sequences are renumbered afterwards.
        /// </summary>
        private void HandleWpRefUpdate(ViewColumnColumnSetupViewModel viewModel, bool show, bool left)
        {
            if (show)
            {
                HandleWpRefShow(viewModel, left);
            }
            else
            {
                HandleWpRefHide(viewModel, left);
            }

            RepairSequences();
        }

        private void HandleWpRefShow(ViewColumnColumnSetupViewModel viewModel, bool left)
        {
            // The new reference column is placed using the row's stored sequence; RepairSequences
            // then moves it to its final slot.
            var request = new WpRefViewColumnShowRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = viewModel.ViewColumn.Column.Id,
                Left = left,
                Sequence = viewModel.ViewColumn.Sequence,
            };

            _entityContext.RequestSink.Handle(request);
        }

        private void HandleWpRefHide(ViewColumnColumnSetupViewModel viewModel, bool left)
        {
            var request = new WpRefViewColumnHideRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = viewModel.ViewColumn.Column.Id,
                Left = left
            };

            _entityContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Distinct operands are saved at once. If the user picks the column already used as And,
        /// And is moved to the first standard view column by sequence that is not the new
        /// SumOfBetween, so the two stay different: with both set to 5, And becomes the first other
        /// standard column, for example 3. First throws if no such column exists.
        /// </summary>
        private void HandleSumOfBetweenUpdate(ViewColumnColumnSetupViewModel viewModel)
        {
            if (viewModel.SumOfBetweenId != viewModel.AndId)
            {
                HandleFormulaUpdate(viewModel);
                return;
            }

            viewModel.AndId = Model.Tbview.ViewColumns.OrderBy(vc => vc.Sequence)
                                      .First(vc => vc.Column.BalanceType.Category == BalanceTypeCategory.Standard &&
                                                   vc.Column.Id != viewModel.SumOfBetweenId).Column.Id;
        }

        /// <summary>
        /// Mirror of HandleSumOfBetweenUpdate: a clash moves SumOfBetween instead of And.
        /// </summary>
        private void HandleAndUpdate(ViewColumnColumnSetupViewModel viewModel)
        {
            if (viewModel.SumOfBetweenId != viewModel.AndId)
            {
                HandleFormulaUpdate(viewModel);
                return;
            }

            viewModel.SumOfBetweenId = Model.Tbview.ViewColumns.OrderBy(vc => vc.Sequence)
                                            .First(vc => vc.Column.BalanceType.Category == BalanceTypeCategory.Standard &&
                                                         vc.Column.Id != viewModel.AndId).Column.Id;
        }

        private void HandleFormulaUpdate(ViewColumnColumnSetupViewModel viewModel)
        {
            // Balance columns and variance columns are saved through different requests.
            var type = viewModel.ViewColumn.Column.VarianceType;
            switch (type)
            {
                case VarianceType.NoVariance:
                    HandleBalanceFormulaUpdate(viewModel);
                    break;

                default:
                    HandleVarianceFormulaUpdate(viewModel);
                    break;
            }
        }

        private void HandleBalanceFormulaUpdate(ViewColumnColumnSetupViewModel viewModel)
        {
            // Both operand ids must be set; Value throws InvalidOperationException on a null id.
            var request = new ColumnFormulaUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                Id = viewModel.Id,
                SumOfBetweenId = viewModel.SumOfBetweenId.Value,
                AndId = viewModel.AndId.Value
            };

            _entityContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Keeps the variance family and sets only the absolute form from the Absolute flag:
        /// ThisVsLast with Absolute true becomes ThisVsLastAbsolute. Other variance types send
        /// nothing.
        /// </summary>
        private void HandleVarianceFormulaUpdate(ViewColumnColumnSetupViewModel viewModel)
        {
            VarianceType type;

            switch (viewModel.ViewColumn.Column.VarianceType)
            {
                case VarianceType.ThisVsLast:
                case VarianceType.ThisVsLastAbsolute:
                    type = viewModel.Absolute ? VarianceType.ThisVsLastAbsolute : VarianceType.ThisVsLast;
                    break;

                case VarianceType.ThisVsBudget:
                case VarianceType.ThisVsBudgetAbsolute:
                    type = viewModel.Absolute ? VarianceType.ThisVsBudgetAbsolute : VarianceType.ThisVsBudget;
                    break;

                default:
                    return;
            }

            var request = new VarianceViewColumnFormulaUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                Id = viewModel.Id,
                VarianceType = type,
                SumOfBetweenId = viewModel.SumOfBetweenId.Value,
                AndId = viewModel.AndId.Value
            };

            _entityContext.RequestSink.Handle(request);
        }

        public void HandleAddDollarVariance()
        {
            // The new row takes the highest sequence plus one, or 0 when the view has no rows
            // because the nullable Max yields null and -1 + 1 is 0; sequences 0, 1 and 4 give 5.
            var request = new VarianceViewColumnAddRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                VarianceType = VarianceType.ThisVsLast,
                Sequence = (short) ((_viewColumnViewModels.Max(vm => (short?) vm.Sequence) ?? -1) + 1)
            };
            _entityContext.RequestSink.Handle(request);

            // request.Id is not set above, so the lookup depends on the sink having filled it in
            // with the new column's id; First throws if no view column has that id.
            var viewModel = new ViewColumnColumnSetupViewModel(Model.Tbview.ViewColumns
                                                                         .First(vc => vc.Column.Id == request.Id));
            _viewColumnViewModels.Add(viewModel);

            // Selecting the new row lets its operands be edited straight away.
            View.SelectedViewColumn = viewModel;
        }

        public void HandleAddPercentVariance()
        {
            // Same steps as HandleAddDollarVariance, with ThisVsBudget as the variance type.
            var request = new VarianceViewColumnAddRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                VarianceType = VarianceType.ThisVsBudget,
                Sequence = (short) ((_viewColumnViewModels.Max(vm => (short?) vm.Sequence) ?? -1) + 1)
            };
            _entityContext.RequestSink.Handle(request);

            var viewModel = new ViewColumnColumnSetupViewModel(Model.Tbview.ViewColumns
                                                                         .First(vc => vc.Column.Id == request.Id));
            _viewColumnViewModels.Add(viewModel);

            View.SelectedViewColumn = viewModel;
        }

        /// <summary>
        /// Columns are appended one at a time in the order given, then the whole view is renumbered
        /// and the lists that depend on the view's contents are rebuilt.
        /// </summary>
        public void HandleMoveRight(IEnumerable<IColumnEntity> columns)
        {
            foreach (var column in columns)
            {
                AddColumnToView(column);
            }

            RepairSequences();

            var selectedViewColumn = View.SelectedViewColumn;

            RefreshView_Columns();
            RefreshView_SumOfBetweenAndColumns();
            RereshView_AddVariance();
            RefreshView_Up(selectedViewColumn);
            RefreshView_Down(selectedViewColumn);
        }

        private void AddColumnToView(IColumnEntity column)
        {
            // Sequence is computed before this row is added, so each column in a batch gets the
            // next number: an empty view receiving two columns assigns 0 and then 1.
            var request = new ViewColumnAddRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = column.Id,
                Sequence = (short)((_viewColumnViewModels.Max(vm => (short?)vm.Sequence) ?? -1) + 1)
            };

            _entityContext.RequestSink.Handle(request);

            // The new row wraps the view column the sink created; First throws if none has this
            // column's id.
            var viewModel = new ViewColumnColumnSetupViewModel(Model.Tbview.ViewColumns.First(vc => vc.Column.Id == column.Id));

            _viewColumnViewModels.Add(viewModel);
        }

        public void HandleMoveLeft(IEnumerable<ViewColumnColumnSetupViewModel> viewColumns)
        {
            // Two confirmations can cancel the move: one when a selected row is itself a variance,
            // one when a remaining variance row uses a selected column as an operand. Answering No
            // to either cancels the whole move before anything is removed.
            var viewColumnsList = viewColumns.ToList();

            if (viewColumnsList.Any(vc => vc.ViewColumn.Column.VarianceType != VarianceType.NoVariance) &&
                ErrorHandler.DisplayMessageBox(MessageId.WarnShorterPeriodMoveVariance,
                                               MsgBoxStyle.YesNo | MsgBoxStyle.Question | MsgBoxStyle.Critical)
                == (int)MsgBoxResult.No)
            {
                return;
            }

            if (_viewColumnViewModels.Any(vc => (vc.ViewColumn.Column.VarianceType != VarianceType.NoVariance &&
                                                    viewColumnsList.Any(svc => svc.Id == vc.AndId || svc.Id == vc.SumOfBetweenId))))
            {
                if (ErrorHandler.DisplayMessageBox(MessageId.WarnShorterPeriodMoveFormula,
                                               MsgBoxStyle.YesNo | MsgBoxStyle.Question | MsgBoxStyle.Critical) == (int)MsgBoxResult.No)
                {
                    return;
                }

                // Variance rows that use a moved column are appended to the removal list, so they
                // leave the view in the same pass as their operands.
                viewColumnsList.AddRange(_viewColumnViewModels.Where(vc => vc.ViewColumn.Column.VarianceType != VarianceType.NoVariance &&
                                                                            viewColumnsList.Any(svc => svc.Id == vc.AndId || svc.Id == vc.SumOfBetweenId)));
            }

            foreach (var viewColumn in viewColumnsList)
            {
                RemoveViewColumnFromView(viewColumn);
            }

            RepairSequences();

            var selectedViewColumn = View.SelectedViewColumn;

            RefreshView_Columns();
            RefreshView_SumOfBetweenAndColumns();
            RereshView_AddVariance();
            RefreshView_DeleteVariance(selectedViewColumn);
            RefreshView_Up(selectedViewColumn);
            RefreshView_Down(selectedViewColumn);
        }

        /// <summary>
        /// Both workpaper-reference flags are cleared before the delete request goes out, so those
        /// reference columns are dealt with through the same flag path as a user edit.
        /// </summary>
        private void RemoveViewColumnFromView(ViewColumnColumnSetupViewModel viewModel)
        {
            viewModel.LeftWpRef = false;
            viewModel.RightWpRef = false;

            var request = new ViewColumnDeleteRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = viewModel.ViewColumn.Column.Id
            };

            _entityContext.RequestSink.Handle(request);

            // Removing the row from the bound list also removes it from the grid.
            _viewColumnViewModels.Remove(viewModel);
        }

        /// <summary>
        /// Swaps the two rows' sequence numbers and then renumbers the view, which also moves any
        /// workpaper-reference columns beside them; the operand list is rebuilt because its first
        /// part follows view order.
        /// </summary>
        public void HandleMoveUpDown(ViewColumnColumnSetupViewModel viewModel1, ViewColumnColumnSetupViewModel viewModel2)
        {
            var sequence = viewModel1.Sequence;
            viewModel1.Sequence = viewModel2.Sequence;
            viewModel2.Sequence = sequence;

            RepairSequences();

            RefreshView_SumOfBetweenAndColumns();
        }

        public void HandleTbviewSetup()
        {
            // The setup dialog may rename, add or delete views, so the list is reloaded either
            // way; a FinalSelection that is set and not -1 picks the view to switch to.
            var orchestrator = new TbviewSetupOrchestrator(CommandContext, Model.TrialBalance, Model.Tbview, !Model.IsTrialBalanceReadOnly);
            orchestrator.Run();
            RefreshView_Views();

            if (orchestrator.FinalSelection.HasValue && orchestrator.FinalSelection.Value != -1)
            {
                // First throws if the chosen id is no longer among the trial balance's views.
                View.Tbview = Model.TrialBalance.Tbviews.First(tbv => tbv.Id == orchestrator.FinalSelection);

                HandleTbviewChanged();
            }
        }

        /// <summary>
        /// Renumbers the rows from 0 in their current order, reserving the slot just before a row
        /// for its left workpaper-reference column and just after it for its right one. Rows A
        /// (with a left reference) and B give: reference 0, A 1, B 2. Reference columns are saved
        /// only when their stored sequence differs.
        /// </summary>
        private void RepairSequences()
        {
            short sequence = 0;

            // The sorted snapshot is taken before any Sequence is reassigned, so the walk order
            // does not shift while numbers change.
            foreach (var viewModel in _viewColumnViewModels.OrderBy(vm => vm.Sequence).ToList())
            {
                if (viewModel.LeftWpRef)
                {
                    if (viewModel.ViewColumn.LeftWpRefViewColumn.Sequence != sequence)
                    {
                        RepairSequence(viewModel.ViewColumn.LeftWpRefViewColumn, sequence);
                    }
                    sequence++;
                }

                viewModel.Sequence = sequence;
                sequence++;

                if (viewModel.RightWpRef)
                {
                    if (viewModel.ViewColumn.RightWpRefViewColumn.Sequence != sequence)
                    {
                        RepairSequence(viewModel.ViewColumn.RightWpRefViewColumn, sequence);
                    }
                    sequence++;
                }
            }
        }

        /// <summary>
        /// Saves the sequence of a view column that has no row of its own, such as a
        /// workpaper-reference column.
        /// </summary>
        private void RepairSequence(IViewColumnEntity viewColumn, short sequence)
        {
            var request = new ViewColumnUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                TbviewIntId = Model.Tbview.Id,
                Id = viewColumn.Column.Id,
                Sequence = sequence
            };

            _entityContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Resets the fixed formulas: EndingBalance is rebuilt only for write-up or consolidated
        /// trial balances, while EndingBalanceAdjusted and ColumnA are rebuilt for every trial
        /// balance. Exceptions are swallowed so that a failed repair does not stop the
        /// trial-balance change.
        /// </summary>
        private void RepairFormulas(ITrialBalanceEntity trialBalance)
        {
            try
            {
                if (trialBalance.IsWriteUp || trialBalance.IsConsolidated)
                {
                    RepairFormula(trialBalance, ColumnId.EndingBalance, ColumnId.BeginningBalance, ColumnId.CurrentPeriodAdjustments);
                }

                RepairFormula(trialBalance, ColumnId.EndingBalanceAdjusted, ColumnId.EndingBalance, ColumnId.AuditorProposed);

                RepairFormula(trialBalance, ColumnId.ColumnA, ColumnId.EndingBalanceAdjusted, ColumnId.CurrentYear);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Each repair has its own catch, so one failure does not skip the later ones.
        /// </summary>
        private void RepairFormula(ITrialBalanceEntity trialBalance, ColumnId columnIdToRepair, ColumnId sumOfBetween, ColumnId and)
        {
            try
            {
                var column = trialBalance.Columns.FirstOrDefault(c => c.Id == (int)columnIdToRepair);

                // Nothing is sent when the column is missing or both operands already match.
                // Otherwise both operands are written, even if only one differed:
                // EndingBalanceAdjusted whose And is not AuditorProposed gets both EndingBalance
                // and AuditorProposed.
                if (column == null || (column.SumOfBetween != null && column.SumOfBetween.Id == (int)sumOfBetween &&
                                       (column.And != null && column.And.Id == (int)and)))
                {
                    return;
                }

                var request = new ColumnFormulaUpdateRequest
                {
                    BinderGuid = trialBalance.BinderGuid,
                    WorkpaperGuid = trialBalance.WorkpaperGuid,
                    Id = column.Id,
                    SumOfBetweenId = (short)sumOfBetween,
                    AndId = (short)and
                };
                _entityContext.RequestSink.Handle(request);
            }
            catch (Exception)
            { }
        }
    }
}
