using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class WriteupJournalEntryDetailsPresenterTests
    {
        // The entry dialog as the presenter drives it: it only holds the view model.
        private sealed class EntryDialog : IWriteupJournalEntryDetailsView
        {
            public WriteupJournalEntryDetailsViewModel ViewModel { get; set; }
            public int Enablements;
            public void RefreshTrialBalances() { }
            public void SetInitialTrialBalance(TrialBalanceViewModel defaultTrialBalance) { }
            public void ApplyEnablements() { Enablements++; }
            public void RefreshJournalTypes() { }
            public void SetCurrentJournalType(WriteupJournalTypeViewModel defaultJournalType) { }
            public void RefreshEntries() { }
            public void RefreshColumns() { }
            public void RefreshSummary() { }
            public void RefreshGrid() { }
            public void Dispose() { }
        }

        // The journal type's defaults: they echo the entry the presenter takes as the most recent one.
        private sealed class Defaults : IBuildWriteupEntryDateDefaults, IBuildWriteupEntryReferenceDefault, IBuildWriteupEntryDefaultAccount
        {
            public DateTime GetNewEntryDate(TrialBalanceGuid tb, int journalTypeId, DateTime? mostRecentDate) => mostRecentDate ?? new DateTime(2024, 12, 31);
            /// <summary>
            /// The "+" suffix makes each derivation visible: "R2" becomes "R2+", then "R2++".
            /// </summary>
            public string GetNewReferenceNumber(TrialBalanceGuid tb, int journalTypeId, string mostRecent) => mostRecent == null ? "1" : mostRecent + "+";
            public int? GetNewEntryAccount(TrialBalanceGuid tb, int journalTypeId, int? mostRecentAccount) => mostRecentAccount;
        }

        private static WriteupJournalEntryViewModel Entry(int id, decimal debit, decimal credit, string reference, int account) =>
            new WriteupJournalEntryViewModel { Id = id, Debit = debit, Credit = credit, ReferenceNumber = reference, AccountId = account,
                EntryDate = new DateTime(2024, 6, id), Initialized = true };

        private static (WriteupJournalEntryDetailsPresenter, EntryDialog) Journal(params WriteupJournalEntryViewModel[] entries)
        {
            var defaults = new Defaults();
            // One Defaults object serves as the date, reference and account builder.
            var presenter = new WriteupJournalEntryDetailsPresenter(default(BinderGuid), null, null, null, null, null, defaults, defaults, defaults, null, default(WorkpaperGuid));
            var view = new EntryDialog();
            presenter.AttachView(view);
            // The presenter and the view share one view model, so a change made through either is
            // seen by both.
            presenter.ViewModel = view.ViewModel = new WriteupJournalEntryDetailsViewModel
            {
                CurrentTrialBalance = new TrialBalanceViewModel { Name = "2024" },
                CurrentJournalType = new WriteupJournalTypeViewModel { Id = 3, Abbreviation = "WU" },
                JournalEntries = new BindingList<WriteupJournalEntryViewModel>(new List<WriteupJournalEntryViewModel>(entries))
            };
            return (presenter, view);
        }

        [Fact]
        public void A_new_entry_takes_the_amount_that_balances_the_journal_and_the_latest_entry_defaults()
        {
            var (presenter, view) = Journal(Entry(1, 100m, 0m, "R1", 1010), Entry(2, 0m, 40m, "R2", 2020));
            // The difference is credits minus debits: 40 - 100 = -60.
            Assert.Equal(-60m, view.ViewModel.Difference);

            var added = new WriteupJournalEntryViewModel();
            presenter.Initalize(added);
            // The new entry takes the 60 as a credit, which brings the difference to 0.
            Assert.Equal(60m, added.Credit);
            Assert.Equal(0m, added.Debit);
            Assert.Equal("R2+", added.ReferenceNumber);   // the entry with the highest id is the latest
            Assert.Equal(2020, added.AccountId);
            // These defaults all come from entry 2, the one with the highest id.
            Assert.Equal(new DateTime(2024, 6, 2), added.EntryDate);
            Assert.False(added.HasEdits());

            view.ViewModel.JournalEntries.Add(added);
            Assert.Equal(0m, view.ViewModel.Difference);
            var next = new WriteupJournalEntryViewModel();
            presenter.Initalize(next);
            // Once the journal balances, a new entry gets no amount on either side.
            Assert.Equal(0m, next.Credit + next.Debit);
            Assert.Equal("R2++", next.ReferenceNumber);   // the unsaved defaulted row (id 0) is now the latest
        }

        [Fact]
        public void Credits_in_excess_default_a_debit_and_no_journal_type_stops_the_defaults()
        {
            var (presenter, view) = Journal(Entry(1, 0m, 25.5m, "R1", 1010));
            var added = new WriteupJournalEntryViewModel();
            presenter.Initalize(added);
            // A credit surplus of 25.5 is balanced by a debit of 25.5.
            Assert.Equal(25.5m, added.Debit);
            Assert.Equal(0m, added.Credit);

            view.ViewModel.CurrentJournalType = null;
            // The defaults are asked for per journal type, so with none set Initalize throws.
            Assert.ThrowsAny<Exception>(() => presenter.Initalize(new WriteupJournalEntryViewModel()));
        }

        [Fact]
        public void Actions_follow_the_focused_entry_and_are_locked_when_read_only_or_closing()
        {
            var (presenter, view) = Journal(Entry(1, 10m, 0m, "R1", 1010));
            var vm = view.ViewModel;
            vm.FocusedEntry = vm.JournalEntries[0];
            vm.IsOnNewRow = false;
            presenter.FocusedEntryChanged();
            Assert.True(vm.EnableDeleteEntry && vm.EnableNewEntry && vm.EnableNewRow && vm.EnableOptions && vm.EnableJournalSetup);

            // Closing locks only the adding of rows. Deleting the focused entry stays allowed.
            presenter.Closing(true);
            presenter.SetEnablements();
            Assert.False(vm.EnableNewRow);
            Assert.True(vm.EnableDeleteEntry);

            vm.IsReadOnly = true;
            // Read-only overrides everything, so every action is disabled.
            presenter.SetEnablements();
            Assert.False(vm.EnableDeleteEntry || vm.EnableNewEntry || vm.EnableNewRow || vm.EnableOptions || vm.EnableJournalSetup);
            Assert.Equal(3, view.Enablements);
        }
    }
}
