/*
 * Drives a consolidation dialog: it loads consolidated trial balances, their subsidiaries and
 * lookup lists from the model into the view's ViewModel, records edits to rounding, prior periods,
 * consolidation level and the subsidiary grid, and validates each edit. Validation works by
 * building a request, passing it to the context's request sink and reading the result back from
 * the same request object. RefreshView has to run first, because it fills the lookup lists and
 * their filters; ConsolidatedTrialBalanceChanged then switches the current consolidated trial
 * balance and moves live edit from the old one to the new one. After most changes EnableControls
 * recalculates the button and option flags from ViewModel state, and Consolidate validates the
 * setup, then runs the consolidation and reports progress to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class ConsolidatePresenter : IConsolidatePresenter
    {
        public ConsolidatePresenter(
            IConsolidateModel model,
            IConsolidateView view,
            IErrorHandler errorHandler,
            IContext context,
            IBinderEntity binder,
            WorkpaperGuid currentlySelectedTrialBalanceWorkpaperGuid,
            IConsolidateUIRequestBuilder requestBuilder
        )
        {
            _model = model;
            _view = view;
            _errorHandler = errorHandler;
            _context = context;
            _binder = binder;
            _currentlySelectedTrialBalanceWorkpaperGuid = currentlySelectedTrialBalanceWorkpaperGuid;
            _requestBuilder = requestBuilder;
            // The presenter registers itself with the view. The null-conditional call lets
            // construction succeed without a view, but ViewModel is then null and almost every
            // method below reads from it.
            _view?.SetPresenter(this);
        }
        private readonly IBinderEntity _binder;
        private readonly IContext _context;
        private readonly WorkpaperGuid _currentlySelectedTrialBalanceWorkpaperGuid;
        private readonly IErrorHandler _errorHandler;
        private readonly IConsolidateModel _model;
        private readonly IConsolidateUIRequestBuilder _requestBuilder;
        private readonly IConsolidateView _view;
        /// <summary>
        /// Read through the view on every access rather than cached, so it always reflects the
        /// view's current ViewModel instance.
        /// </summary>
        public ConsolidateViewModel ViewModel => _view?.ViewModel;
        public void RefreshView()
        {
            // The model is initialized before any of its queries below are made.
            _model.Initialize();
            var allConsolidatedTrialBalances = _model.AllConsolidatedTrialBalancesInABinder();
            // A new list replaces the previous contents, so calling RefreshView again does not
            // duplicate entries.
            ViewModel.AllConsolidatedTrialBalances = new List<TrialBalanceViewModel>();
            if (allConsolidatedTrialBalances.Any())
            {
                ViewModel.AllConsolidatedTrialBalances.AddRange(allConsolidatedTrialBalances);
            }
            ViewModel.AllRoundings = _model.AllRoundingOptions();
            // Lookup lists and their filters are set up before the view refreshes, so the grid's
            // bound lists already hold data when it redraws.
            SetSubsidiaryTrialBalances();
            SetupSubsidiaryGroupingLists();
            SetupSubsidiaryColumns();
            // The initial selection is the trial balance matching the workpaper guid given to the
            // constructor.
            ViewModel.InitialConsolidated = _model.GetInitiallySelectedTrialBalance(_currentlySelectedTrialBalanceWorkpaperGuid);
            _view.RefreshView();
            EnableControls();
            _view.FocusGridFirstRow();
        }
        /// <summary>
        /// Switches the dialog to another consolidated trial balance. Edit state is reset, and the
        /// new values are stored as originals so ConsolidationHasChanges compares later edits
        /// against them. Live edit is released on the previous trial balance and requested on the
        /// new one, and every loaded subsidiary row is then validated.
        /// </summary>
        public void ConsolidatedTrialBalanceChanged(TrialBalanceViewModel consolidatedTrialBalance)
        {
            if (ViewModel == null)
            {
                return;
            }

            // The previous guid and read-only flag are captured before CurrentConsolidated is
            // overwritten. On the first switch there is no previous one, so the default guid and
            // false are passed to the unload call.
            var currentConsolidatedWorkpaperGuid = default(WorkpaperGuid);
            var currentConsolidatedIsReadonly = false;
            if (ViewModel.CurrentConsolidated != null)
            {
                currentConsolidatedWorkpaperGuid = ViewModel.CurrentConsolidated.WorkpaperGuid;
                currentConsolidatedIsReadonly = ViewModel.CurrentConsolidated.IsReadOnly;
            }

            ViewModel.CurrentConsolidated = consolidatedTrialBalance;
            ViewModel.CurrentSubsidiary = null;
            ViewModel.IsReconsolidate = consolidatedTrialBalance.IsReconsolidate;
            ViewModel.Subsidiaries = GetSubsidiariesBindingList(consolidatedTrialBalance);
            ViewModel.ConsolidationLevels = consolidatedTrialBalance.ConsolidationLevel;
            // The original prior-period count is always reset to 0, so any nonzero value set later
            // through NumberOfPriorPeriodsChanged counts as a change.
            ViewModel.OriginalNumberOfPriorPeriods = 0;
            ViewModel.OriginalRounding = consolidatedTrialBalance.Rounding;
            ViewModel.NumberOfPriorPeriods = ViewModel.OriginalNumberOfPriorPeriods;
            ViewModel.Rounding = ViewModel.OriginalRounding;
            // The old live edit is released before the new one is requested.
            _model.HandleLiveEditUnload(currentConsolidatedIsReadonly, currentConsolidatedWorkpaperGuid);
            var editMode = _model.HandleLiveEdit(consolidatedTrialBalance);
            // Editable only when the model grants live edit and the trial balance itself is not
            // read-only. For example, edit granted with IsReadOnly false gives IsReadonly false,
            // and any other combination gives true.
            ViewModel.IsReadonly = !editMode || consolidatedTrialBalance.IsReadOnly;
            _view.RefreshSubsidiaries();
            // Each stored subsidiary is revalidated as a whole row, and every failing message is
            // pushed onto that row so the grid can show it.
            foreach (var subsidiary in ViewModel.Subsidiaries)
            {
                var subVal = ValidateSubsidiary(subsidiary);
                if (!subVal.IsValid)
                {
                    foreach (var m in subVal.Messages)
                    {
                        subsidiary.NotifyError(m);
                    }
                }
            }
            EnableControls();
            _view.FocusGridFirstRow();
        }
        public void UnloadLiveEdit()
        {
            // Assumes CurrentConsolidated is set and passes the current read-only state, so the
            // model can decide how to release the edit.
            _model.HandleLiveEditUnload(ViewModel.IsReadonly, ViewModel.CurrentConsolidated.WorkpaperGuid);
        }
        /// <summary>
        /// Returns an empty result when either argument is null. Otherwise it gathers the doc ids
        /// of all grid rows and asks the model which trial balances are already used, excluding the
        /// current subsidiary's own id so its present choice does not count against it.
        /// </summary>
        public ValidationResult ValidateSubsidiaryTrialBalance(SubsidiaryViewModel subsidiary, object value)
        {
            if (subsidiary == null || value == null)
            {
                return new ValidationResult();
            }
            // Errors are cleared first, so messages left over from an earlier check do not stay on
            // the row.
            subsidiary.ClearErrors();
            var subsidiaryGuids = ViewModel.Subsidiaries.Select(s => s.SubsidiaryDocId).ToList();
            var existingGuid = default(Guid?);
            if (ViewModel.CurrentSubsidiary?.SubsidiaryDocId != null)
            {
                existingGuid = ViewModel.CurrentSubsidiary.SubsidiaryDocId;
            }
            var failureText = default(string);
            var usedTrialBalanceGuids = default(List<Guid>);
            try
            {
                usedTrialBalanceGuids = _model.UsedSubsidiaries(ViewModel.CurrentConsolidated.SubsidiaryDocId, subsidiaryGuids, existingGuid);
            }
            catch (Exception ex)
            {
                failureText = ex.Message;
            }
            var newGuid = default(Guid?);
            // Text that is not a guid leaves newGuid null, and the request receives null as the
            // proposed trial balance.
            if (Guid.TryParse(value.ToString(), out var tbGuid))
            {
                newGuid = tbGuid;
            }
            var request = _requestBuilder.BuildSubsidiaryTrialBalanceValidateRequest(ViewModel, subsidiary, usedTrialBalanceGuids, newGuid);
            _context.RequestSink.Handle(request);
            return request.Results.ValidationResult;
        }
        public ValidationResult ValidateSubsidiaryAbbreviation(SubsidiaryViewModel subsidiary, object value)
        {
            // The value is passed to the request as the abbreviation text.
            var request = _requestBuilder.BuildSubsidiaryAbbreviationValidateRequest(ViewModel, subsidiary, (string)value);
            _context.RequestSink.Handle(request);
            return request.Results.ValidationResult;
        }
        public ValidationResult ValidateSubsidiaryOverriding(SubsidiaryViewModel subsidiary, object value)
        {
            // A null cell value is treated as the text "False" before it is converted to a bool.
            var valueString = value == null ? bool.FalseString : value.ToString();
            var val = valueString.ToBool();
            var request = _requestBuilder.BuildSubsidiaryOverridingValidateRequest(ViewModel, subsidiary, val);
            _context.RequestSink.Handle(request);
            return request.Results.ValidationResult;
        }
        /// <summary>
        /// Finds the grouping list by the chosen name, so a null or unknown name gives a null id.
        /// Only when the request is valid does the subsidiary take the request's proposed id.
        /// </summary>
        public ValidationResult ValidateSubsidiaryGroupingList(SubsidiaryViewModel subsidiary, object value)
        {
            string groupName = null;
            if (value != null)
            {
                groupName = value.ToString();
            }
            // The lookup happens by name because the grid supplies the displayed text, not the id.
            var groupingListViewModel = _model.GetGroupingListViewModel(groupName);
            int? groupingListId = groupingListViewModel?.Id;
            var request = _requestBuilder.BuildSubsidiaryGroupingListValidateRequest(ViewModel, subsidiary, groupingListId);
            _context.RequestSink.Handle(request);
            if (request.Results.ValidationResult.IsValid)
            {
                subsidiary.SubsidiaryGroupingListId = request.ProposedGroupingListId;
            }
            return request.Results.ValidationResult;
        }
        /// <summary>
        /// Follows the same pattern as the grouping list: the column is looked up by its text, a
        /// null value or unknown text gives a null id, and the proposed id is stored only when the
        /// request is valid.
        /// </summary>
        public ValidationResult ValidateSubsidiaryColumn(SubsidiaryViewModel subsidiary, object value)
        {
            var column = value == null ? null : _model.GetColumnViewModel(value.ToString());
            short? subColumnId = column?.Id;
            var request = _requestBuilder.BuildSubsidiaryColumnValidateRequest(ViewModel, subsidiary, subColumnId);
            _context.RequestSink.Handle(request);
            if (request.Results.ValidationResult.IsValid)
            {
                subsidiary.SubsidiaryColumnId = request.ProposedSubsidiaryColumnId;
            }
            return request.Results.ValidationResult;
        }
        /// <summary>
        /// Validates a whole row at once. ConsolidatedTrialBalanceChanged calls it for every row
        /// after loading.
        /// </summary>
        public ValidationResult ValidateSubsidiary(SubsidiaryViewModel subsidiary)
        {
            var request = _requestBuilder.BuildSubsidiaryValidateRequest(ViewModel, subsidiary);
            _context.RequestSink.Handle(request);
            return request.Results.ValidationResult;
        }
        /// <summary>
        /// Button states depend on the selected row, so they are recalculated on every selection
        /// change.
        /// </summary>
        public void CurrentSubsidiaryChanged(SubsidiaryViewModel subsidiaryViewModel)
        {
            ViewModel.CurrentSubsidiary = subsidiaryViewModel;
            EnableControls();
        }
        /// <summary>
        /// The checks run in order and the first difference returns true. With no current
        /// consolidated there is nothing to compare, so it returns false.
        /// </summary>
        public bool ConsolidationHasChanges()
        {
            if (ViewModel.CurrentConsolidated == null)
            {
                return false;
            }
            if (ViewModel.Rounding != ViewModel.OriginalRounding)
            {
                return true;
            }
            if (ViewModel.NumberOfPriorPeriods != ViewModel.OriginalNumberOfPriorPeriods)
            {
                return true;
            }
            if (SubsidiariesShowChanges())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the ViewModel value is updated here; ConsolidationHasChanges compares it with the
        /// original later.
        /// </summary>
        public void RoundingChanged(RoundingViewModel selectedItem)
        {
            ViewModel.Rounding = selectedItem.RoundingOptions;
        }
        public void NumberOfPriorPeriodsChanged(short value)
        {
            ViewModel.NumberOfPriorPeriods = value;
        }
        /// <summary>
        /// Swaps Sequence numbers with the row holding the next higher Sequence. For example, with
        /// the current row at 2 and others at 1, 3 and 5, the chosen row is 3; the current row
        /// becomes 3 and that row becomes 2. Gaps in the numbering are kept. CurrentSubsidiary must
        /// be set, or the lambda fails.
        /// </summary>
        public void MoveDown()
        {
            if (ViewModel.Subsidiaries == null || ViewModel.Subsidiaries.Count < 2)
            {
                return;
            }
            var next = ViewModel.Subsidiaries.Where(s => s.Sequence > ViewModel.CurrentSubsidiary.Sequence).OrderBy(s => s.Sequence).FirstOrDefault();
            if (next == null)
            {
                return;
            }
            var currentSequence = ViewModel.CurrentSubsidiary.Sequence;
            var nextSequence = next.Sequence;
            next.Sequence = currentSequence;
            ViewModel.CurrentSubsidiary.Sequence = nextSequence;
            EnableControls();
        }
        /// <summary>
        /// Mirrors MoveDown and swaps with the nearest lower Sequence. With the current row at 3
        /// and others at 1 and 2, the current row becomes 2 and the other row becomes 3.
        /// </summary>
        public void MoveUp()
        {
            if (ViewModel.Subsidiaries == null || ViewModel.Subsidiaries.Count < 2)
            {
                return;
            }
            var previous = ViewModel.Subsidiaries.Where(s => s.Sequence < ViewModel.CurrentSubsidiary.Sequence).OrderByDescending(s => s.Sequence).FirstOrDefault();
            if (previous == null)
            {
                return;
            }
            var currentSequence = ViewModel.CurrentSubsidiary.Sequence;
            var nextSequence = previous.Sequence;
            previous.Sequence = currentSequence;
            ViewModel.CurrentSubsidiary.Sequence = nextSequence;
            EnableControls();
        }
        /// <summary>
        /// Does not remove anything itself; it only asks for confirmation and returns true when the
        /// user answers Yes. A reconsolidation uses a different confirmation message.
        /// </summary>
        public bool Delete(SubsidiaryViewModel subsidiary)
        {
            var messageId = MessageId.ValidConfirmationDelete;
            if (ViewModel.IsReconsolidate)
            {
                messageId = MessageId.ValidConfirmationDeleteOnReconsolidate;
            }
            var msgResp = _errorHandler.DisplayMessageBox(messageId, MsgBoxStyle.YesNo);
            return (int)MsgBoxResult.Yes == msgResp;
        }
        /// <summary>
        /// Validates the whole setup first and throws the loss-of-data message when that fails, so
        /// no consolidation starts on invalid input. The trial balance entity is then fetched from
        /// the context by binder guid and trial balance guid.
        /// </summary>
        public void Consolidate()
        {
            var request = _requestBuilder.BuildConsolidateValidateRequest(ViewModel);
            _context.RequestSink.Handle(request);
            if (!request.Results.ValidationResult.IsValid)
            {
                throw new ErrorMessageException(_errorHandler.GetMessage(MessageId.ErrorLossOfData, ""));
            }
            var tbEntity = _context.GetTrialBalance(_binder.BinderGuid, ViewModel.CurrentConsolidated.TrialBalanceGuid);
            var consolidateRequest = _requestBuilder.BuildConsolidateRequest(ViewModel, tbEntity);
            // The progress handler is registered with the sink only inside this using block and is
            // disposed once the consolidation request has been handled. Its Do callback passes
            // each reported percentage on to the view.
            using (var progress = new ConsolidatedProgressUpdateRequestHandler(_context)
            {
                Do = updateRequest => _view.UpdateProgress(updateRequest.Percent)
            })
            {
                _context.RequestSink.Register(progress);
                _context.RequestSink.Handle(consolidateRequest);
            }
            // Failures from the consolidation run are gathered into a single exception message for
            // the caller.
            if (!consolidateRequest.Results.ValidationResult.IsValid)
            {
                throw new ErrorMessageException(consolidateRequest.Results.ValidationResult.AccumulateMessages());
            }
        }
        /// <summary>
        /// On a reconsolidation the level is fixed. The matching radio options stay disabled by
        /// EnableConsolidationLevels, and this throw guards the rule.
        /// </summary>
        public void ConsolidationLevelChanged(ConsolidationLevels consolidationLevel)
        {
            if (ViewModel.IsReconsolidate)
            {
                throw new Exception("cannot change the consolidation level on a reconsolidate");
            }
            ViewModel.ConsolidationLevels = consolidationLevel;
        }
        /// <summary>
        /// Keeps at most one row marked as overriding. When the edited row has OverridingList set,
        /// the flag is cleared on every row with a different doc id; for example, marking row B
        /// clears it on A and C.
        /// </summary>
        public void SubsidiaryChanged(SubsidiaryViewModel currentSubsidiary)
        {
            if (currentSubsidiary == null)
            {
                EnableControls();
                return;
            }
            foreach (var vm in ViewModel.Subsidiaries)
            {
                if (currentSubsidiary.OverridingList
                    && vm.SubsidiaryDocId != currentSubsidiary.SubsidiaryDocId)
                {
                    vm.OverridingList = false;
                }
            }
            EnableControls();
        }
        /// <summary>
        /// Returns 1 when the grid is empty, and otherwise the highest Sequence plus 1. For
        /// example, sequences 1 and 4 give 5.
        /// </summary>
        public int NextSubsidiarySequence()
        {
            var next = 1;
            if (ViewModel.Subsidiaries.Any())
            {
                next = ViewModel.Subsidiaries.Max(s => s.Sequence) + 1;
            }
            return next;
        }
        /// <summary>
        /// Every flag is first reset to disabled, while the based-on label is always enabled and
        /// colored red. In read-only mode it stops after this reset, so only the label remains
        /// enabled. Otherwise it enables prior periods and rounding, then applies the helper rules.
        /// The view is told to apply the flags on both paths.
        /// </summary>
        public void EnableControls()
        {
            ViewModel.BasedOnGroupsEnabled = false;
            ViewModel.BasedOnSubgroupsEnabled = false;
            ViewModel.BasedOnAccountsEnabled = false;
            ViewModel.BasedOnLabelEnabled = true;
            ViewModel.BasedOnLabelForeColor = System.Drawing.Color.Red;
            ViewModel.OkButtonEnabled = false;
            ViewModel.UpButtonEnabled = false;
            ViewModel.DownButtonEnabled = false;
            ViewModel.AddButtonEnabled = false;
            ViewModel.RemoveButtonEnabled = false;
            ViewModel.NumberOfPriorPeriodsEnabled = false;
            ViewModel.RoundingOptionsEnabled = false;
            if (ViewModel.IsReadonly)
            {
                _view.EnableControls();
                return;
            }
            ViewModel.NumberOfPriorPeriodsEnabled = true;
            ViewModel.RoundingOptionsEnabled = true;

            EnableOkButton();
            EnableAddAndRemove();
            EnableUpAndDownButtons();
            EnableConsolidationLevels();
            _view.EnableControls();
        }
        /// <summary>
        /// Compares the grid against the subsidiaries the model holds for the current trial
        /// balance. A different count, a grid row with no stored match by doc id, or a differing
        /// abbreviation, overriding flag, grouping list or column each counts as a change. The
        /// method is virtual, so a subclass can replace the comparison.
        /// </summary>
        public virtual bool SubsidiariesShowChanges()
        {
            var fromContext = _model.GetSubsidiariesFor(ViewModel.CurrentConsolidated.TrialBalanceGuid);
            if (ViewModel.Subsidiaries.Count != fromContext.Count)
            {
                return true;
            }
            foreach (var vm in ViewModel.Subsidiaries)
            {
                var feVm = fromContext.FirstOrDefault(s => s.SubsidiaryDocId == vm.SubsidiaryDocId);
                if (feVm == null)
                {
                    return true;
                }
                if (feVm.Abbreviation != vm.Abbreviation)
                {
                    return true;
                }
                if (feVm.OverridingList != vm.OverridingList)
                {
                    return true;
                }
                if (feVm.SubsidiaryGroupingListId != vm.SubsidiaryGroupingListId)
                {
                    return true;
                }
                // Both column ids are compared as nullable ints, so null equals null and a null
                // never equals a set id.
                if ((int?)feVm.SubsidiaryColumnId != (int?)vm.SubsidiaryColumnId)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The consolidation level options are enabled only when this is not a reconsolidation.
        /// </summary>
        private void EnableConsolidationLevels()
        {
            if (!ViewModel.IsReconsolidate)
            {
                ViewModel.BasedOnGroupsEnabled = true;
                ViewModel.BasedOnSubgroupsEnabled = true;
                ViewModel.BasedOnAccountsEnabled = true;
            }
        }
        /// <summary>
        /// Up is disabled on the first row by Sequence and Down on the last. Both stay off when the
        /// new-row line has focus, when there are fewer than two rows, when no row is selected, or
        /// during a reconsolidation.
        /// </summary>
        private void EnableUpAndDownButtons()
        {
            ViewModel.UpButtonEnabled = false;
            ViewModel.DownButtonEnabled = false;
            if (ViewModel.FocusIsOnNewRow)
            {
                return;
            }
            if (ViewModel.Subsidiaries == null || ViewModel.Subsidiaries.Count < 2)
            {
                return;
            }
            var ordered = ViewModel.Subsidiaries.OrderBy(s => s.Sequence);
            var first = ordered.FirstOrDefault();
            var last = ordered.LastOrDefault();
            if (ViewModel.CurrentSubsidiary == null)
            {
                return;
            }
            if (first == last)
            {
                return;
            }
            if (first != null)
            {
                ViewModel.UpButtonEnabled = !ViewModel.IsReconsolidate && !(ViewModel.CurrentSubsidiary == first);
            }
            if (last != null)
            {
                ViewModel.DownButtonEnabled = !ViewModel.IsReconsolidate && !(ViewModel.CurrentSubsidiary == last);
            }
        }
        /// <summary>
        /// Add is enabled unless the new-row line has focus. Remove additionally needs a selected
        /// row.
        /// </summary>
        private void EnableAddAndRemove()
        {
            if (ViewModel.FocusIsOnNewRow)
            {
                return;
            }
            if (ViewModel.CurrentSubsidiary != null)
            {
                ViewModel.RemoveButtonEnabled = true;
            }
            ViewModel.AddButtonEnabled = true;
        }
        /// <summary>
        /// OK needs at least one subsidiary row.
        /// </summary>
        private void EnableOkButton()
        {
            ViewModel.OkButtonEnabled = true;
            if (ViewModel.Subsidiaries == null || ViewModel.Subsidiaries.Count < 1)
            {
                ViewModel.OkButtonEnabled = false;
            }
        }
        /// <summary>
        /// The filter keeps a column when its SubsidiaryDocId, converted to text, equals the filter
        /// string. Each grid row can therefore list only the columns of its own subsidiary.
        /// </summary>
        private void SetupSubsidiaryColumns()
        {
            var allColumns = _model.AllSubsidiaryColumnsInABinder();
            ViewModel.AllColumns = new FilterableBindingList<ColumnViewModel>(allColumns);
            var subFilter = new BindingListFilter<ColumnViewModel>
            {
                FieldName = "SubsidiaryDocId",
                Filter = (model, s) =>
                {
                    var val = model.SubsidiaryDocId.ToString();
                    return val == s;
                }
            };
            ViewModel.AllColumns.AddFilter(subFilter);
        }
        /// <summary>
        /// Works the same way as the column filter, but for grouping lists.
        /// </summary>
        private void SetupSubsidiaryGroupingLists()
        {
            var allGroupingLists = _model.AllGroupingListsInABinder();
            ViewModel.AllGroupingLists = new FilterableBindingList<GroupingListViewModel>(allGroupingLists);
            var subFilter = new BindingListFilter<GroupingListViewModel>
            {
                FieldName = "SubsidiaryDocId",
                Filter = (model, s) =>
                {
                    var val = model.SubsidiaryDocId.ToString();
                    return val == s;
                }
            };
            ViewModel.AllGroupingLists.AddFilter(subFilter);
        }
        /// <summary>
        /// The filter hides any trial balance already used by another subsidiary of the current
        /// consolidation. The filter string is parsed as a guid and passed as the id to exclude, so
        /// the row's own trial balance stays available. The model is queried each time an item is
        /// filtered. Subsidiaries and CurrentConsolidated are read when the filter runs, not during
        /// setup.
        /// </summary>
        private void SetSubsidiaryTrialBalances()
        {
            var allSubsidiaryTBs = _model.AllAvailableSubsidiaryTrialBalancesInABinder();
            ViewModel.AvailableTrialBalances = new FilterableBindingList<TrialBalanceViewModel>(allSubsidiaryTBs);
            var subFilter = new BindingListFilter<TrialBalanceViewModel>
            {
                FieldName = "SubsidiaryDocId",
                Filter = (model, s) =>
                {
                    var subsidiaryGuids = ViewModel.Subsidiaries.Select(subsidiary => subsidiary.SubsidiaryDocId).ToList();
                    var usedTrialBalanceGuids = _model.UsedSubsidiaries(ViewModel.CurrentConsolidated.SubsidiaryDocId, subsidiaryGuids, new Guid(s));
                    return !usedTrialBalanceGuids.Contains(model.SubsidiaryDocId);
                }
            };
            ViewModel.AvailableTrialBalances.AddFilter(subFilter);
        }
        /// <summary>
        /// Rows are sorted by Sequence before wrapping, so the grid first shows them in sequence
        /// order.
        /// </summary>
        private FilterableBindingList<SubsidiaryViewModel> GetSubsidiariesBindingList(TrialBalanceViewModel consolidatedTrialBalance)
        {
            IEnumerable<SubsidiaryViewModel> subsidiaries = _model.GetSubsidiariesFor(consolidatedTrialBalance.TrialBalanceGuid);
            subsidiaries = subsidiaries.OrderBy(s => s.Sequence);
            return new FilterableBindingList<SubsidiaryViewModel>(subsidiaries.ToList());
        }
    }
}
