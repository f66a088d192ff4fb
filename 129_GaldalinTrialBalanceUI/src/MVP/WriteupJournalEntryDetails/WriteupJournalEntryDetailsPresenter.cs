/*
 * Runs the screen for editing write-up journal entries: it loads trial balances, their accounts
 * and journal types, then the entries of the selected journal type, and saves, validates and
 * deletes entries through request and validator services. Work moves in a cascade that the view
 * drives. RefreshView loads trial balances, and the view's choice calls
 * CurrentTrialBalanceChanged. That reloads accounts and journal types, and the view's journal type
 * choice calls CurrentJournalTypeChanged to load options and entries. A view must be attached
 * before RefreshView, and the shared ViewModel holds all the state that the handlers read. Each
 * change ends by recomputing button enablements.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.ComponentModel;
using System.Linq;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteupJournalEntryDetailsPresenter : IWriteupJournalEntryDetailsPresenter
    {
        private readonly IBuildWriteupEntryDefaultAccount _accountBuilder;
        /// <summary>
        /// Every query, request and live-edit call is scoped to this binder.
        /// </summary>
        private readonly BinderGuid _binderGuid;
        private readonly IContext _context;
        private readonly IBuildWriteupEntryDateDefaults _dateBuilder;
        /// <summary>
        /// Workpaper passed to the default trial balance query, so the view starts on that trial
        /// balance.
        /// </summary>
        private readonly WorkpaperGuid _defaultTrialBalanceWorkpaperGuid;
        private readonly ITBLiveEditMgr _liveEditManager;
        private readonly IWriteupJournalOrchestrator _orchestrator;
        private readonly IWriteupJournalQueries _queries;
        private readonly IBuildWriteupEntryReferenceDefault _referenceBuilder;
        private readonly ITranslateWriteUpJournalModels _translator;
        private readonly IValidateWriteupJournalEntries _validator;
        /// <summary>
        /// Set by AttachView; every refresh and enablement call goes through it, so it must be
        /// attached before RefreshView.
        /// </summary>
        private IWriteupJournalEntryDetailsView _view;
        /// <summary>
        /// Set through Closing; while true, SetEnablements keeps EnableNewRow off so that no new
        /// row is offered during shutdown.
        /// </summary>
        private bool _closing = false;

        public WriteupJournalEntryDetailsPresenter(
            BinderGuid binderGuid,
            IContext context,
            ITBLiveEditMgr liveEditManager,
            ITranslateWriteUpJournalModels translator,
            IWriteupJournalOrchestrator orchestrator,
            IWriteupJournalQueries queries,
            IBuildWriteupEntryDateDefaults dateBuilder,
            IBuildWriteupEntryReferenceDefault referenceBuilder,
            IBuildWriteupEntryDefaultAccount accountBuilder,
            IValidateWriteupJournalEntries validator,
            WorkpaperGuid initialTrialBalanceWorkpaperGuid)
        {
            _binderGuid = binderGuid;
            _context = context;
            _liveEditManager = liveEditManager;
            _translator = translator;
            _orchestrator = orchestrator;
            _queries = queries;
            _dateBuilder = dateBuilder;
            _referenceBuilder = referenceBuilder;
            _accountBuilder = accountBuilder;
            _validator = validator;
            _defaultTrialBalanceWorkpaperGuid = initialTrialBalanceWorkpaperGuid;
        }

        public WriteupJournalEntryDetailsViewModel ViewModel { get; set; } = null;

        public void AttachView(IWriteupJournalEntryDetailsView view) => _view = view;

        public void RefreshView()
        {
            // Initializes live editing with an empty workpaper guid, because no trial balance has
            // been chosen yet.
            _liveEditManager.Initialize(_binderGuid, new WorkpaperGuid(Guid.Empty));
            ViewModel = new WriteupJournalEntryDetailsViewModel();
            _view.ViewModel = ViewModel;
            // Replaces the whole view model before loading, so nothing from an earlier binder
            // state survives.
            RefreshTrialBalances();
        }

        public virtual void RefreshTrialBalances()
        {
            // Clears the selection first, so the old trial balance is not left current while the
            // list is rebuilt.
            ViewModel.CurrentTrialBalance = null;
            var trialBalances = _queries.AllWriteupTrialBalances(_binderGuid)
                .Select(t => _translator.ToViewModel(t))
                .ToList();
            ViewModel.TrialBalances = trialBalances;
            _view.RefreshTrialBalances();
            // Asks the view to select the default trial balance after the list is bound; the
            // view's selection then drives CurrentTrialBalanceChanged.
            SetInitialTrialBalance();
        }

        public virtual void SetInitialTrialBalance()
        {
            var workpaper = _queries.GetDefaulTrialBalance(_binderGuid, _defaultTrialBalanceWorkpaperGuid);
            var vm = _translator.ToViewModel(workpaper);
            _view.SetInitialTrialBalance(vm);
        }

        public void CurrentTrialBalanceChanged()
        {
            // Releases live editing on the trial balance being left, before the new one is
            // initialized.
            UnloadLiveEdit(ViewModel.PreviousTrialBalance);
            InitializeLiveEditManagerAndSetReadonly();
            // Clears the journal type and its options, because they belong to the previous trial
            // balance; RefreshJournalTypes then selects a new default.
            ViewModel.CurrentJournalType = null;
            ViewModel.CurrentTypeOptions = null;
            RefreshAccounts();
            RefreshJournalTypes();
            // Runs last so the buttons reflect the new trial balance, journal type and read-only
            // state.
            SetEnablements();
        }

        public virtual void RefreshAccounts()
        {
            var accounts = _queries.AllAccounts(_binderGuid, ViewModel.CurrentTrialBalance.TrialBalanceGuid);
            ViewModel.Accounts = accounts
                .Select(a => _translator.ToViewModel(a))
                .ToList();
            _view.RefreshColumns();
        }

        public virtual void RefreshJournalTypes()
        {
            // Sorts by Abbreviation and then Name, the same order that
            // SetDefaultCurrentJournalType uses to choose the first type.
            var journalTypesEntity = _queries
                .AllJournalTypes(_binderGuid, ViewModel.CurrentTrialBalance.TrialBalanceGuid)
                .OrderBy(j => j.Abbreviation)
                .ThenBy(j => j.Name);

            var journalTypes = journalTypesEntity.Select(j => _translator.ToViewModel(j))
                .ToList();
            ViewModel.JournalTypes = journalTypes;
            _view.RefreshJournalTypes();
            // With no id, this picks the first type in sort order, which starts the entry load for
            // that type through the view.
            SetDefaultCurrentJournalType();
        }

        /// <summary>
        /// Picks the journal type to show in the view. With no id, it takes the first by
        /// Abbreviation and then Name. Otherwise it takes the type with a matching Id. If the list
        /// is empty or the id is not found, it passes null to the view.
        /// </summary>
        public virtual void SetDefaultCurrentJournalType(int? defaultJournalTypeId = new int?())
        {
            WriteupJournalTypeViewModel defaultVm;
            if (defaultJournalTypeId == null)
            {
                defaultVm = ViewModel.JournalTypes.OrderBy(t => t.Abbreviation).ThenBy(a => a.Name).FirstOrDefault();
            }
            else
            {
                defaultVm = ViewModel.JournalTypes
                    .FirstOrDefault(t => t.Id == defaultJournalTypeId);
            }
            _view.SetCurrentJournalType(defaultVm);
        }

        /// <summary>
        /// Options are loaded before entries, then the enablements are recomputed for the new type.
        /// </summary>
        public void CurrentJournalTypeChanged()
        {
            RefreshJournalTypeOptions();
            RefreshEntries();
            SetEnablements();
        }

        public virtual void RefreshEntries()
        {
            // Binds an empty list before the guard clauses, so a missing trial balance or journal
            // type leaves the grid empty rather than showing the old entries.
            var entries = new System.Collections.Generic.List<WriteupJournalEntryViewModel>();
            ViewModel.JournalEntries = new System.ComponentModel.BindingList<WriteupJournalEntryViewModel>(entries);
            if (ViewModel == null) return;
            // These early returns skip the view refresh and SetEnablements;
            // CurrentJournalTypeChanged still calls SetEnablements afterwards.
            if (ViewModel.CurrentTrialBalance == null) return;
            if (ViewModel.CurrentJournalType == null) return;
            if (ViewModel.CurrentJournalType.Id == null) return;
            var entriesEntity = _queries.GetWriteUpJournalEntries(_binderGuid, ViewModel.CurrentTrialBalance.TrialBalanceGuid, ViewModel.CurrentJournalType.Id.Value);
            entries = entriesEntity.Select(e => _translator.ToViewModel(e)).ToList();
            // The entries are wrapped in a BindingList so that rows the grid adds or removes
            // update ViewModel.JournalEntries.
            ViewModel.JournalEntries = new System.ComponentModel.BindingList<WriteupJournalEntryViewModel>(entries);
            _view.RefreshEntries();
            _view.RefreshSummary();
            SetEnablements();
        }

        public virtual void RefreshJournalTypeOptions()
        {
            // Sets the options built from a null entity first, so any early return below still
            // leaves options that do not belong to the previous type.
            ViewModel.CurrentTypeOptions = _translator.ToViewModel((IWriteUpJournalSettingEntity)null);
            if (ViewModel.CurrentTrialBalance == null) return;
            if (ViewModel.CurrentJournalType == null) return;
            if (ViewModel.CurrentJournalType.Id == null) return;
            var optionsEntity = _queries.JournalTypeOptions(
                    _binderGuid,
                    ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                    ViewModel.CurrentJournalType.Id.Value);
            var optionsVM = _translator.ToViewModel(optionsEntity);
            // The options that were just loaded are sent back as a save request before they are
            // shown, so loading options also writes them.
            var request = _translator.WriteupJournalOptionsSaveRequest(_binderGuid, ViewModel.CurrentTrialBalance, ViewModel.CurrentJournalType, optionsVM);
            _context.RequestSink.Handle(request);
            ViewModel.CurrentTypeOptions = optionsVM;
        }

        public void HandleEditJournalTypes()
        {
            if (ViewModel == null)
            {
                throw new Exception("No view model");
            }
            if (ViewModel.CurrentTrialBalance == null)
            {
                throw new Exception("No trial balance selected");
            }

            // Remembers the current journal type, or the orchestrator's default type, so the same
            // type can be selected again after editing.
            int? defaultJournalTypeId = ViewModel.CurrentJournalType?.Id;
            if (defaultJournalTypeId == null)
            {
                defaultJournalTypeId = _orchestrator.DefaultJournalType;
            }

            _orchestrator.EditJournalTypes(ViewModel.CurrentTrialBalance.TrialBalanceGuid);
            // RefreshJournalTypes first selects the first type in sort order; the next call then
            // replaces it with the remembered type, or with null if that type is gone.
            RefreshJournalTypes();
            SetDefaultCurrentJournalType(defaultJournalTypeId);
        }

        public void HandleEditJournalTypeOptions()
        {
            if (ViewModel == null)
            {
                throw new Exception("No view model");
            }
            if (ViewModel.CurrentTrialBalance == null)
            {
                throw new Exception("No trial balance selected");
            }
            if (ViewModel.CurrentJournalType == null)
            {
                throw new Exception("No journal type selected");
            }
            if (ViewModel.CurrentJournalType.Id == null)
            {
                throw new Exception("Selected journal type is in a bad state");
            }

            // Remembers the selected type so that it can be chosen again once its options are
            // reloaded.
            int? defaultJournalTypeId = ViewModel.CurrentJournalType?.Id;
            if (defaultJournalTypeId == null)
            {
                defaultJournalTypeId = _orchestrator.DefaultJournalType;
            }

            _orchestrator.EditJournalTypeOptions(
                ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                ViewModel.CurrentJournalType.Id.Value);
            RefreshJournalTypeOptions();
            // Selecting the type again in the view is expected to raise CurrentJournalTypeChanged,
            // which reloads options and entries.
            SetDefaultCurrentJournalType(defaultJournalTypeId);
        }

        /// <summary>
        /// Checks a whole entry against the current trial balance and journal type. A null entry
        /// gets a default ValidationResult without calling the validator. The entry's previous
        /// errors are cleared first, so only the new findings remain.
        /// </summary>
        public virtual ValidationResult ValidateEntry(
            WriteupJournalEntryViewModel entry)
        {
            if (entry == null)
            {
                return new ValidationResult();
            }

            entry.ClearErrors();
            var request = _translator.BuildEntryRequestModel(
                _binderGuid,
                ViewModel.CurrentTrialBalance,
                ViewModel.CurrentJournalType,
                entry);
            return _validator.Validate(request);
        }

        /// <summary>
        /// Checks a single edited field, passing its new value with a request built from the
        /// entry's current state. Date and text fields are cast with as, so a value of the wrong
        /// type reaches the validator as null. Account, Credit and Debit are passed as text, for
        /// example 12.50m becomes "12.50". An unknown field name gets a default ValidationResult.
        /// </summary>
        public ValidationResult ValidateEntryField(
            WriteupJournalEntryViewModel currentEntry,
            string fieldName, object value)
        {
            currentEntry.ClearErrors();
            var request = _translator.BuildEntryRequestModel(
                _binderGuid,
                ViewModel.CurrentTrialBalance,
                ViewModel.CurrentJournalType,
                currentEntry);
            switch (fieldName)
            {
                case "TransactionDate":
                    return _validator.ValidateTransactionDate(request, value as DateTime?);

                case "ReferenceNumber":
                    return _validator.ValidateReferenceNumber(request, value as string);

                case "TransactionDescription":
                    return _validator.ValidateTransactionDescription(request, value as string);

                case "Account":
                    return _validator.ValidateAccount(request, value?.ToString());

                case "Credit":
                    return _validator.ValidateCredit(request, value?.ToString());

                case "Debit":
                    return _validator.ValidateDebit(request, value?.ToString());
            }
            return new ValidationResult();
        }

        /// <summary>
        /// Deletes a saved entry. Rows with no EntryGuid have never been saved, so they are ignored
        /// here. The grid reloads only when the handler reports WasDeleted.
        /// </summary>
        public void DeleteEntry(WriteupJournalEntryViewModel viewModel)
        {
            if (ViewModel.CurrentTrialBalance == null)
            {
                throw new Exception("No trial balance");
            }
            if (viewModel == null) return;
            if (viewModel.EntryGuid == null) return;

            var request = new WriteupJournalEntryDeleteRequest
            {
                BinderGuid = _binderGuid,
                TrialBalanceGuid = ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                EntryGuid = viewModel.EntryGuid.Value,
            };

            _context.RequestSink.Handle(request);
            if (request.Results.WasDeleted)
            {
                RefreshEntries();
            }
        }

        /// <summary>
        /// Saves an entry after a full validation, and an invalid entry is silently skipped. An
        /// entry that has an EntryGuid is updated; any other entry is added. After an add, the guid
        /// and id that were handed back are copied onto the row, so the next save becomes an
        /// update.
        /// </summary>
        public virtual void SaveEntry(WriteupJournalEntryViewModel currentEntry)
        {
            if (ViewModel.CurrentTrialBalance == null)
            {
                throw new Exception("No trial balance");
            }
            if (ViewModel.CurrentJournalType == null)
            {
                throw new Exception("No journal type");
            }
            if (ViewModel.CurrentJournalType.Id == null)
            {
                throw new Exception("No journal type");
            }
            if (currentEntry == null) return;
            var results = ValidateEntry(currentEntry);
            if (!results.IsValid) return;

            if (currentEntry.EntryGuid != null)
            {
                var request = _translator.WriteupJournalEntryUpdateRequest(
                    _binderGuid,
                    ViewModel.CurrentTrialBalance,
                    ViewModel.CurrentJournalType,
                    currentEntry);
                _context.RequestSink.Handle(request);
            }
            else
            {
                var request = _translator.WriteupJournalEntryAddRequest(
                    _binderGuid,
                    ViewModel.CurrentTrialBalance,
                    ViewModel.CurrentJournalType,
                    currentEntry);
                _context.RequestSink.Handle(request);
                currentEntry.EntryGuid = request.Results.EntryGuid;
                // EntryId.Value throws InvalidOperationException if the add request returned no
                // id.
                currentEntry.Id = request.Results.EntryId.Value;
            }
            // Marks the row as defaulted, so MostRecent and later saves treat it as an existing
            // entry.
            currentEntry.Initialized = true;
            _view.RefreshSummary();
            SetEnablements();
        }

        /// <summary>
        /// Gives a new row's date from the date builder, which receives the most recent entry's
        /// date or null when there are no entries.
        /// </summary>
        public DateTime GetNewEntryDate(
            WriteupJournalEntryViewModel mostRecent)
        {
            if (ViewModel.CurrentJournalType == null)
            {
                throw new Exception("no selected journal type");
            }
            if (ViewModel.CurrentJournalType.Id == null)
            {
                throw new Exception("Selected journal type is in a bad state");
            }

            DateTime? selectedDate = mostRecent?.EntryDate;
            return _dateBuilder.GetNewEntryDate(
                ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                ViewModel.CurrentJournalType.Id.Value, selectedDate);
        }

        /// <summary>
        /// Gives a new row's reference number from the reference builder, which receives the most
        /// recent entry's reference.
        /// </summary>
        public string GetNewReferenceNumber(
            WriteupJournalEntryViewModel mostRecent)
        {
            if (ViewModel.CurrentJournalType == null)
            {
                throw new Exception("no selected journal type");
            }
            if (ViewModel.CurrentJournalType.Id == null)
            {
                throw new Exception("Selected journal type is in a bad state");
            }

            var selectedReference = mostRecent?.ReferenceNumber;
            return _referenceBuilder.GetNewReferenceNumber(
                ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                ViewModel.CurrentJournalType.Id.Value,
                selectedReference);
        }

        /// <summary>
        /// Gives a new row's account from the account builder, which receives the most recent
        /// entry's account; the result may be null.
        /// </summary>
        public int? GetNewAccount(WriteupJournalEntryViewModel mostRecent)
        {
            if (ViewModel.CurrentJournalType == null)
            {
                throw new Exception("no selected journal type");
            }
            if (ViewModel.CurrentJournalType.Id == null)
            {
                throw new Exception("Selected journal type is in a bad state");
            }

            var selectedAccout = mostRecent?.AccountId;

            return _accountBuilder.GetNewEntryAccount(
                ViewModel.CurrentTrialBalance.TrialBalanceGuid,
                ViewModel.CurrentJournalType.Id.Value,
                selectedAccout);
        }

        public void FocusedEntryChanged()
        {
            SetEnablements();
        }

        /// <summary>
        /// Offers a credit that balances the journal. When Difference is below zero, its absolute
        /// value is returned: a Difference of -150 gives 150. Any other value gives zero.
        /// </summary>
        public decimal GetNewCredit()
        {
            if (ViewModel.Difference < decimal.Zero)
            {
                return Math.Abs(ViewModel.Difference);
            }
            else
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Offers a debit that balances the journal: a Difference of 200 gives 200. Zero or a
        /// negative value gives zero, so at most one of the debit and credit defaults is non-zero.
        /// </summary>
        public decimal GetNewDebit()
        {
            if (ViewModel.Difference > decimal.Zero)
            {
                return ViewModel.Difference;
            }
            else
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Releases a live-edit share on a trial balance. Null or read-only trial balances were
        /// never shared, so they are skipped.
        /// </summary>
        public virtual void UnloadLiveEdit(TrialBalanceViewModel trialBalance)
        {
            if (trialBalance != null && !trialBalance.IsReadOnly)
            {
                _liveEditManager.ProcessUnloadShareTB(
                    _binderGuid, trialBalance.WorkpaperGuid);
            }
        }

        public void Closing(bool close)
        {
            _closing = close;
        }

        /// <summary>
        /// Releases the current trial balance, then asks for the write-up trial balance account
        /// balances of the whole binder to be updated.
        /// </summary>
        public void HandleClose()
        {
            UnloadLiveEdit(ViewModel.CurrentTrialBalance);
            UpdateWriteupTrialBalanceBalances();
        }

        private void UpdateWriteupTrialBalanceBalances()
        {
            var request = new WriteupTrialBalancesAccountsUpdate
            {
                BinderGuid = _binderGuid
            };
            _context.RequestSink.Handle(request);
        }

        /// <summary>
        /// Starts live editing on the current trial balance. The screen is read-only if the trial
        /// balance is read-only. It is also read-only when the share request fails: a false result
        /// sets IsReadOnly to true.
        /// </summary>
        public virtual void InitializeLiveEditManagerAndSetReadonly()
        {
            _liveEditManager.Initialize(
                _binderGuid,
                ViewModel.CurrentTrialBalance.WorkpaperGuid);
            ViewModel.IsReadOnly =
                ViewModel.CurrentTrialBalance.IsReadOnly;
            if (!ViewModel.IsReadOnly)
            {
                var result = _liveEditManager.ProcessComboBoxShareTB(
                    _binderGuid,
                    ViewModel.CurrentTrialBalance.WorkpaperGuid);
                ViewModel.IsReadOnly = !result;
            }
        }

        /// <summary>
        /// Fills a new row with defaults. The most recent entry is found once and shared by the
        /// date, reference and account builders. Credit and debit come from the current Difference.
        /// </summary>
        public void Initalize(WriteupJournalEntryViewModel vm)
        {
            var mostRecent = MostRecent();
            var newEntryDate = GetNewEntryDate(mostRecent);
            var newReferenceNumber = GetNewReferenceNumber(mostRecent);
            var newAccount = GetNewAccount(mostRecent);
            var newCredit = GetNewCredit();
            var newDebit = GetNewDebit();

            vm.EntryDate = newEntryDate;
            vm.ReferenceNumber = newReferenceNumber;
            vm.AccountId = newAccount;
            vm.Credit = newCredit;
            vm.Debit = newDebit;
            // Marks the row as defaulted; MostRecent prefers such unsaved rows, those with Id 0,
            // so the next new row carries on from it.
            vm.Initialized = true;
        }

        /// <summary>
        /// Gives the entry that new defaults should follow. An initialized row that is still
        /// unsaved (Id 0) comes first. Otherwise the entry with the highest Id is used. The result
        /// is null when the list is missing or empty.
        /// </summary>
        private WriteupJournalEntryViewModel MostRecent()
        {
            WriteupJournalEntryViewModel fn() {
                var bestRecent = ViewModel.JournalEntries.FirstOrDefault(vm => vm.Id == 0 && vm.Initialized);
                if (bestRecent != null) return bestRecent;

                bestRecent = ViewModel.JournalEntries.OrderByDescending(vm => vm.Id).FirstOrDefault();
                return bestRecent;
            }

            return ViewModel.JournalEntries == null
                ? null
                : fn();
        }

        /// <summary>
        /// Recomputes every button state from scratch. All flags start off, and in read-only mode
        /// they stay off. Otherwise each flag is turned on by its own condition. New entry is on
        /// when nothing is focused or when the focus is not on the new row. New row is on whenever
        /// an entry list is bound, unless the screen is closing.
        /// </summary>
        public virtual void SetEnablements()
        {
            ViewModel.EnableNewEntry = false;
            ViewModel.EnableDeleteEntry = false;
            ViewModel.EnableOptions = false;
            ViewModel.EnableJournalSetup = false;
            ViewModel.EnableNewRow = false;
            if (ViewModel.IsReadOnly)
            {
                _view.ApplyEnablements();
                return;
            }
            if (ViewModel.CurrentTrialBalance != null)
            {
                ViewModel.EnableJournalSetup = true;
            }
            if (ViewModel.CurrentJournalType != null)
            {
                ViewModel.EnableOptions = true;
            }
            if (ViewModel.FocusedEntry == null)
            {
                ViewModel.EnableNewEntry = true;
            }
            if (!ViewModel.IsOnNewRow)
            {
                ViewModel.EnableNewEntry = true;
            }
            if (ViewModel.JournalEntries != null)
            {
                ViewModel.EnableNewRow = true;
            }
            if (_closing)
            {
                ViewModel.EnableNewRow = false;
            }
            if (ViewModel.FocusedEntry != null)
            {
                ViewModel.EnableDeleteEntry = true;
            }
            _view.ApplyEnablements();
        }
    }
}
