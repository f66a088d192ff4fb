/*
 * Presenter for a journal entry summary screen. It builds a fresh view model from the model's
 * current trial balance, hands it to the view and reacts to view events. The view model holds the
 * non-trash trial balances, the journal entry types shown in the trial balance's views, and the
 * entries of the chosen type. New and Open run a detail orchestrator. Delete and drag-drop send
 * requests through the entity context's request sink. Each of these then rebuilds only the entry
 * list and refreshes the list and buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Serialization;
using Galdalin.Common.PostSharpAspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ExtensionMethods;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.JournalEntryDetail;
using Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.BL.Enums;

// ReSharper disable ConditionIsAlwaysTrueOrFalse

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary {
    public class JournalEntrySummaryPresenter : GenericBasePresenter<JournalEntrySummaryModel, IJournalEntrySummaryView>, IDisposable {

        #region  Fields
        /// <summary>
        /// The view model currently shown. It is null during RefreshView and before the first one,
        /// so the trial balance, type and selection change handlers ignore events the view raises
        /// while it is being filled.
        /// </summary>
        private JournalEntrySummaryViewModel _viewModel;
        private readonly IContext _entityContext;
        private readonly IErrorHandler _errorHandler;

        #endregion

        #region  Constructors
        public JournalEntrySummaryPresenter(ICommandContext commandContext, JournalEntrySummaryModel model, 
            IJournalEntrySummaryView view, IContext entityContext, IErrorHandler errorHandler) : base(commandContext, model, view) {
            _entityContext = entityContext;
            _errorHandler = errorHandler;
        }
        #endregion

        #region  Public Methods

        /// <summary>
        /// Only the model is disposed here; the contexts and error handler passed in are left
        /// alone.
        /// </summary>
        public void Dispose() {
            Model?.Dispose();
        }

        public void RefreshView() {

            _viewModel = null;
            var viewModel = new JournalEntrySummaryViewModel();
            RefreshViewModel(viewModel);
            View.ViewModel = viewModel;
            View.RefreshView();
            // Assigned only after the view has refreshed, so handlers stay inert until the new
            // view model is fully in place.
            _viewModel = viewModel;
        }

        public void RefreshViewModel(JournalEntrySummaryViewModel viewModel) {

            // Order matters: the entries step filters on viewModel.JournalEntryType, which the
            // type step sets.
            RefreshViewModel_TrialBalance(viewModel);
            RefreshViewModel_JournalEntryType(viewModel);
            RefreshViewModel_Entries(viewModel);
        }

        public void RefreshViewModel_TrialBalance(JournalEntrySummaryViewModel viewModel) {
            viewModel.TrialBalances = CommandContext.Binder.GetTrialBalanceWorkpapers()
                .Where(tb => !tb.IsTrash)
                .OrderBy(tb=>tb.Index)
                .ThenBy(tb=>tb.Name)
                .Select(tb => new TrialBalanceViewModel(tb)).ToList();
            // Matched by workpaper guid. If the model's trial balance is trashed or not listed,
            // the selection stays null.
            viewModel.TrialBalance = viewModel.TrialBalances.FirstOrDefault(tbvm => tbvm.WorkpaperGuid == Model.TrialBalance.WorkpaperGuid);
            viewModel.IsReadOnly = Model.IsTrialBalanceReadOnly;
        }

        public void RefreshViewModel_JournalEntryType(JournalEntrySummaryViewModel viewModel) {

            viewModel.JournalEntryTypes = new List<JournalEntryTypeViewModel>();
            // A column is kept when its balance type category is J and it appears in at least one
            // view. Column 2 is dropped if the trial balance already has write-up entries, or is
            // neither consolidated nor write-up. For example, a plain trial balance with no
            // write-up entries loses column 2.
            viewModel.JournalEntryTypes.AddRange(Model.TrialBalance.Columns.Where(c => c.BalanceType.Category == BalanceTypeCategory.J
                    && Model.TrialBalance.Tbviews.SelectMany(v => v.ViewColumns).Any(vc => vc.Column.Id == c.Id) 
                    && !(c.Id == 2 
                          && (Model.TrialBalance.WriteUpJournalEntries.Any() || !(Model.TrialBalance.IsConsolidated || Model.TrialBalance.IsWriteUp)))
                    )
                .OrderBy(c=>c.Id)
                .Select(c => new JournalEntryTypeViewModel(c)));
            // PJE is always appended last with id 9998, so the list is never empty and First()
            // below cannot throw.
            viewModel.JournalEntryTypes.Add(new JournalEntryTypeViewModel(9998, "PJE", "Proposed Journal Entries"));
            // With no model type, or one whose id is not listed, the first entry is chosen. That
            // is the lowest qualifying column id, or PJE when no column qualifies.
            viewModel.JournalEntryType = Model.JournalEntryType == null
                ? viewModel.JournalEntryTypes.First()
                : viewModel.JournalEntryTypes.FirstOrDefault(t => t.Id == Model.JournalEntryType.JournalEntryTypeIntId)
                  ?? viewModel.JournalEntryTypes.First();
        }

        public void RefreshViewModel_Entries(JournalEntrySummaryViewModel viewModel) {
            // Entries are matched against the type selected in the view model, not the model, and
            // sorted by entry number.
            viewModel.Entries = Model.TrialBalance.JournalEntries
                .Where(je=>je.JournalEntryType.JournalEntryTypeIntId == viewModel.JournalEntryType.Id)
                .OrderBy(je=>je.JournalEntryNo)
                .Select(je=>new JournalEntryViewModel(je)).ToList();
        }

        [LogException]
        public void HandleTrialBalanceChanged(TrialBalanceViewModel trialBalanceViewModel) {
            if (_viewModel == null) {
                return;
            }

            // Reloads the trial balance by guid. The previous type is kept only if the new trial
            // balance has one with the same int id; otherwise null makes the type step fall back
            // to the first type.
            Model.TrialBalance = CommandContext.Binder.GetTrialBalance(trialBalanceViewModel.WorkpaperGuid);
            Model.JournalEntryType = Model.JournalEntryType == null
                ? null
                : Model.TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == Model.JournalEntryType.JournalEntryTypeIntId);
            RefreshView();
        }

        public void HandleJournalEntryTypeChanged(JournalEntryTypeViewModel journalEntryTypeViewModel) {
            if (_viewModel == null) {
                return;
            }

            // The view model and view are updated before Model.JournalEntryType. The model lookup
            // yields null when the trial balance has no type with that id.
            _viewModel.JournalEntryType = journalEntryTypeViewModel;
            View.Refresh_JournalEntryType();
            Model.JournalEntryType = Model.TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == _viewModel.JournalEntryType.Id);
            RefreshViewModel_Entries(_viewModel);
            View.Refresh_JournalEntries();
            View.Refresh_Buttons();
        }

        public void HandleJournalEntryChanged(List<JournalEntryViewModel> journalEntries) {
            if (_viewModel == null) {
                return;
            }

            // Stored for HandleOpen, HandleDelete and the button state.
            _viewModel.SelectedEntries = journalEntries;
            View.Refresh_Buttons();
        }

        public void HandleNew() {
            // A separate legacy command context with the setup event command, scoped to the
            // current binder and this trial balance's workpaper.
            var commandContext = CommandContextLegacyCom.CreateInstance(CommandContext.HostProcessType, CommandId.ucmdSetupEvent, CommandContext.BinderGuid, Model.TrialBalance.WorkpaperGuid, CommandContext.TBLocation);
            var controller = new JournalEntryDetailsOrchestrator(commandContext);
            // -1 as the entry number asks for a new entry. BaseLink is passed once and then
            // cleared.
            controller.Run(-1, _viewModel.JournalEntryType.Id, true, Model.BaseLink);
            Model.BaseLink = null;
            RefreshViewModel_Entries(_viewModel);
            View.Refresh_JournalEntries();
            View.Refresh_Buttons();
        }

        public void HandleOpen() {
            var commandContext = CommandContextLegacyCom.CreateInstance(CommandContext.HostProcessType, CommandId.ucmdSetupEvent, CommandContext.BinderGuid, Model.TrialBalance.WorkpaperGuid, CommandContext.TBLocation);
            var controller = new JournalEntryDetailsOrchestrator(commandContext);
            // Only the first selected entry is opened, so at least one entry must be selected.
            controller.Run(_viewModel.SelectedEntries[0].Number, _viewModel.JournalEntryType.Id, true, Model.BaseLink);
            Model.BaseLink = null;
            RefreshViewModel_Entries(_viewModel);
            View.Refresh_JournalEntries();
            View.Refresh_Buttons();
        }

        public void HandleDelete() {
            // Nothing is deleted if the user answers No or QuickLinkUpdateCheckCriteria returns
            // true.
            if (_errorHandler.DisplayMessageBox(MessageId.UserWantsToDeleteJournalEntry, Microsoft.VisualBasic.MsgBoxStyle.YesNo | Microsoft.VisualBasic.MsgBoxStyle.Critical | Microsoft.VisualBasic.MsgBoxStyle.Question) == (int)Microsoft.VisualBasic.MsgBoxResult.No
                || Model.QuickLinkUpdateCheckCriteria()) {
                return;
            }

            foreach (var journalEntryViewModel in _viewModel.SelectedEntries) {
                // One delete request per selected entry. The list is then rebuilt from
                // Model.TrialBalance.JournalEntries.
                _entityContext.RequestSink.Handle(CreateDeleteRequest(journalEntryViewModel));
            }
            RefreshViewModel_Entries(_viewModel);
            View.Refresh_JournalEntries();
            View.Refresh_Buttons();
        }

        [LogException]
        public void HandleDrapDropJournalEntry(List<JournalEntryViewModel> draggedJournalEntries, JournalEntryTypeViewModel droppedJournalEntryType) {
            // The same check as in HandleDelete cancels the whole move.
            if (Model.QuickLinkUpdateCheckCriteria()) {
                return;
            }

            if (IsM3Applicable(droppedJournalEntryType)) {
                _errorHandler.DisplayMessageBox(MessageId.UserChoseType21WhenMinimumM3YearIs2006, Microsoft.VisualBasic.MsgBoxStyle.Information);
                // Lines without an M3 type get the account's default M3 type
                foreach (var line in draggedJournalEntries.SelectMany(je => je.Lines)) {
                    // First() throws if a line's account id is missing from the trial balance
                    // accounts.
                    line.M3Type = (line.M3Type == M3Type.M3NotFlagged) ? Model.TrialBalance.Accounts.First(a => a.AccountIntId == line.AccountId).DefaultM3Type : line.M3Type;
                }
            }
            // Update all entries
            foreach (var journalEntryViewModel in draggedJournalEntries) {
                // Each dragged entry is sent as a full update carrying the target type id and its
                // lines, including any M3 types set above.
                _entityContext.RequestSink.Handle(CreateUpdateRequest(journalEntryViewModel, droppedJournalEntryType));
            }

            // Refresh UI
            _viewModel.JournalEntryType = droppedJournalEntryType;
            // The view switches to the drop target type so the moved entries are visible.
            // SelectedEntries is set after the rebuild so the dragged entries stay selected.
            View.Refresh_JournalEntryType();
            RefreshViewModel_Entries(_viewModel);
            _viewModel.SelectedEntries = draggedJournalEntries;
            View.Refresh_JournalEntries();
            View.Refresh_Buttons();
        }

        [LogException]
        private bool IsM3Applicable(JournalEntryTypeViewModel journalEntryType) {
            // True only for type 8 when a grouping list has M3Status 1 and meets its year
            // threshold: tax entity 1 from 2005, entities 2 and 3 from 2006. For example, entity 2
            // created in 2005 gives false.
            return journalEntryType.Id == 8
                   && Model.TrialBalance.GroupingLists.Any(gl=>gl.M3Status == 1
                         && (gl.TaxEntityNumber == 1 && gl.CreationYear >= 2005 
                            || gl.TaxEntityNumber == 2 && gl.CreationYear >= 2006
                            || gl.TaxEntityNumber == 3 && gl.CreationYear >= 2006));
        }

        #endregion

        #region  Private Methods

        /// <summary>
        /// Describes which fields to update
        /// </summary>
        [LogException]
        private JournalEntryWithLinesUpdateRequest CreateUpdateRequest(JournalEntryViewModel journalEntryViewModel, JournalEntryTypeViewModel typeViewModel) {
            // The stored entity supplies the roll-forward flags, period and note, which the view
            // model lacks. First() throws if the guid is no longer present.
            var entity = Model.TrialBalance.JournalEntries.First(je => je.JournalEntryGuid == journalEntryViewModel.JournalEntryGuid);
            var req = new JournalEntryWithLinesUpdateRequest {
                BinderGuid = Model.Binder.BinderGuid,
                WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
                JournalEntryGuid = journalEntryViewModel.JournalEntryGuid,
                JournalEntryNo = journalEntryViewModel.Number,
                JournalEntryTypeIntId = (int)typeViewModel.Id,
                Description = journalEntryViewModel.Description,
                WorkpaperReference = journalEntryViewModel.WorkpaperReference,
                RecurringOnRollforwardFlg = entity.RecurringOnRollforwardFlg,
                EmptyRecurringOnRollForwardFlg = entity.EmptyRecurringOnRollForwardFlg,
                ReversingOnRollforwardFlg = entity.ReversingOnRollforwardFlg,
                PeriodTypeIntId = entity.PeriodTypeIntId,
                PeriodIntNo = entity.PeriodIntNo,
                Note = entity.Note,
                Lines = journalEntryViewModel.Lines.Select(l => new JournalEntryWithLinesUpdateRequest.JournalEntryLine{
                    Id = l.Id, 
                    AccountId = l.AccountId,
                    Credit = l.Credit,
                    Debit = l.Debit, 
                    M3Type = (short)l.M3Type,
                    Link = l.Link
                }).ToList()
            };
            return req;
        }

        /// <summary>
        /// Describes which journal entry to delete
        /// </summary>
        [LogException]
        private JournalEntryDeleteRequest CreateDeleteRequest(JournalEntryViewModel journalEntryViewModel) {
            // Identifies the trial balance by its TrialBalanceGuid, whereas update requests use
            // the binder and workpaper guids.
            return new JournalEntryDeleteRequest {
                TrialBalanceGuid = Model.TrialBalance.TrialBalanceGuid,
                JournalEntryGuid = journalEntryViewModel.JournalEntryGuid
            };
        }
        #endregion
    }
}
