using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Consolidate;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class ConsolidatePresenterTests
    {
        // The consolidate dialog as the presenter sees it: the view only holds the view model.
        private sealed class DialogView : IConsolidateView
        {
            public ConsolidateViewModel ViewModel { get; set; } = new ConsolidateViewModel();
            /// <summary>
            /// Counts calls so the read-only test can check that one selection change enables
            /// controls once.
            /// </summary>
            public int EnableControlsCalls;
            public void SetPresenter(IConsolidatePresenter presenter) { }
            public void UpdateProgress(int percent) { }
            public void ShowDialog() { }
            public void RefreshSubsidiaries() { }
            public void RefreshView() { }
            public void EnableControls() { EnableControlsCalls++; }
            public void FocusGridFirstRow() { }
            public void Dispose() { }
        }

        // The stored subsidiaries of the consolidated trial balance (what the binder holds).
        private sealed class StoredSubsidiaries : IConsolidateModel
        {
            public List<SubsidiaryViewModel> Stored = new List<SubsidiaryViewModel>();
            /// <summary>
            /// Returns copies, so edits to dialog rows never reach the stored list the change check
            /// compares against.
            /// </summary>
            public List<SubsidiaryViewModel> GetSubsidiariesFor(TrialBalanceGuid guid) => Stored.Select(Copy).ToList();
            /// <summary>
            /// Members these tests never reach throw, so an unexpected call fails the test.
            /// </summary>
            public List<TrialBalanceViewModel> AllAvailableSubsidiaryTrialBalancesInABinder() => throw new NotSupportedException();
            public List<TrialBalanceViewModel> AllConsolidatedTrialBalancesInABinder() => throw new NotSupportedException();
            public List<Guid> UsedSubsidiaries(Guid a, List<Guid?> b, Guid? c) => throw new NotSupportedException();
            public List<GroupingListViewModel> AllGroupingListsInABinder() => throw new NotSupportedException();
            public List<ColumnViewModel> AllSubsidiaryColumnsInABinder() => throw new NotSupportedException();
            public List<RoundingViewModel> AllRoundingOptions() => throw new NotSupportedException();
            public TrialBalanceViewModel GetInitiallySelectedTrialBalance(WorkpaperGuid g) => throw new NotSupportedException();
            public bool HandleLiveEdit(TrialBalanceViewModel e) => throw new NotSupportedException();
            public void Initialize() { }
            public GroupingListViewModel GetGroupingListViewModel(string k) => throw new NotSupportedException();
            public ColumnViewModel GetColumnViewModel(string k) => throw new NotSupportedException();
            public void HandleLiveEditUnload(bool r, WorkpaperGuid g) { }
        }

        private static SubsidiaryViewModel Sub(short sequence, string abbreviation) =>
            new SubsidiaryViewModel { SubsidiaryDocId = Guid.NewGuid(), Sequence = sequence, Abbreviation = abbreviation };

        /// <summary>
        /// Copies every field the rows carry, so the stored list starts equal to the dialog rows.
        /// </summary>
        private static SubsidiaryViewModel Copy(SubsidiaryViewModel s) =>
            new SubsidiaryViewModel { SubsidiaryDocId = s.SubsidiaryDocId, Sequence = s.Sequence, Abbreviation = s.Abbreviation,
                OverridingList = s.OverridingList, SubsidiaryGroupingListId = s.SubsidiaryGroupingListId, SubsidiaryColumnId = s.SubsidiaryColumnId };

        private static (ConsolidatePresenter, DialogView, StoredSubsidiaries, SubsidiaryViewModel[]) Dialog(bool reconsolidate = false, bool readOnly = false)
        {
            var view = new DialogView();
            var model = new StoredSubsidiaries();
            // Sequences 1, 3, 7 leave gaps, showing that moves swap sequence values rather than
            // renumber.
            var rows = new[] { Sub(1, "East"), Sub(3, "West"), Sub(7, "North") };
            // The store holds copies, so any later edit to rows counts as a change against it.
            model.Stored.AddRange(rows.Select(Copy));
            view.ViewModel.Subsidiaries = new FilterableBindingList<SubsidiaryViewModel>(rows.ToList());
            view.ViewModel.IsReconsolidate = reconsolidate;
            view.ViewModel.IsReadonly = readOnly;
            view.ViewModel.CurrentConsolidated = new TrialBalanceViewModel { Name = "Consolidated" };
            // Only the model and view are given; the other dependencies are null or default and
            // unused by these paths.
            var presenter = new ConsolidatePresenter(model, view, null, null, null, default(WorkpaperGuid), null);
            return (presenter, view, model, rows);
        }

        [Fact]
        public void Reordering_subsidiaries_moves_the_selected_row_and_updates_the_available_commands()
        {
            var (presenter, view, _, rows) = Dialog();
            var vm = view.ViewModel;

            // The middle row can move both ways, and no flag disables anything yet.
            presenter.CurrentSubsidiaryChanged(rows[1]);
            Assert.True(vm.UpButtonEnabled && vm.DownButtonEnabled && vm.AddButtonEnabled && vm.RemoveButtonEnabled && vm.OkButtonEnabled);
            Assert.True(vm.BasedOnGroupsEnabled && vm.RoundingOptionsEnabled);

            presenter.MoveDown();   // swaps with the next higher sequence, gaps kept
            Assert.Equal(7, rows[1].Sequence);
            Assert.Equal(3, rows[2].Sequence);
            Assert.True(vm.UpButtonEnabled);
            Assert.False(vm.DownButtonEnabled);   // now the last row
            Assert.True(presenter.ConsolidationHasChanges() == false);   // order alone is not a stored change
            // The next sequence is the highest plus one: 7 + 1 = 8.
            Assert.Equal(8, presenter.NextSubsidiarySequence());
        }

        [Fact]
        public void First_row_cannot_move_up_and_moving_it_up_changes_nothing()
        {
            var (presenter, view, _, rows) = Dialog();
            presenter.CurrentSubsidiaryChanged(rows[0]);
            Assert.False(view.ViewModel.UpButtonEnabled);
            Assert.True(view.ViewModel.DownButtonEnabled);

            // There is no row above to swap with, so the sequences stay 1, 3, 7.
            presenter.MoveUp();
            Assert.Equal(new short[] { 1, 3, 7 }, rows.Select(r => r.Sequence).ToArray());
        }

        [Fact]
        public void Reconsolidation_fixes_the_order_and_the_level_and_read_only_locks_everything()
        {
            var (presenter, view, _, rows) = Dialog(reconsolidate: true);
            presenter.CurrentSubsidiaryChanged(rows[1]);
            Assert.False(view.ViewModel.UpButtonEnabled || view.ViewModel.DownButtonEnabled || view.ViewModel.BasedOnGroupsEnabled);
            Assert.True(view.ViewModel.RemoveButtonEnabled);
            // On reconsolidation the level is fixed, so changing it throws.
            Assert.ThrowsAny<Exception>(() => presenter.ConsolidationLevelChanged(ConsolidationLevels.Unknown));

            (presenter, view, _, rows) = Dialog(readOnly: true);
            presenter.CurrentSubsidiaryChanged(rows[1]);
            var vm = view.ViewModel;
            Assert.False(vm.OkButtonEnabled || vm.AddButtonEnabled || vm.RemoveButtonEnabled || vm.UpButtonEnabled || vm.RoundingOptionsEnabled || vm.NumberOfPriorPeriodsEnabled);
            Assert.True(vm.BasedOnLabelEnabled);
            Assert.Equal(1, view.EnableControlsCalls);
        }

        [Fact]
        public void New_row_focus_disables_moving_adding_and_removing_and_no_subsidiary_disables_ok()
        {
            var (presenter, view, _, rows) = Dialog();
            view.ViewModel.FocusIsOnNewRow = true;
            presenter.CurrentSubsidiaryChanged(rows[1]);
            Assert.False(view.ViewModel.UpButtonEnabled || view.ViewModel.DownButtonEnabled || view.ViewModel.AddButtonEnabled || view.ViewModel.RemoveButtonEnabled);

            view.ViewModel.FocusIsOnNewRow = false;
            // With no rows, OK is off but Add stays on, and numbering restarts at 1.
            view.ViewModel.Subsidiaries = new FilterableBindingList<SubsidiaryViewModel>();
            presenter.CurrentSubsidiaryChanged(null);
            Assert.False(view.ViewModel.OkButtonEnabled);
            Assert.True(view.ViewModel.AddButtonEnabled);
            Assert.Equal(1, presenter.NextSubsidiarySequence());
        }

        [Fact]
        public void Only_one_subsidiary_keeps_the_overriding_grouping_list()
        {
            var (presenter, _, _, rows) = Dialog();
            // With two rows flagged, the row just changed keeps the flag and the others lose it.
            rows[0].OverridingList = true;
            rows[2].OverridingList = true;
            presenter.SubsidiaryChanged(rows[2]);
            Assert.Equal(new[] { false, false, true }, rows.Select(r => r.OverridingList).ToArray());

            rows[2].OverridingList = false;
            rows[0].OverridingList = true;
            presenter.SubsidiaryChanged(rows[1]);   // a row without the flag leaves the others alone
            Assert.True(rows[0].OverridingList);
        }

        [Fact]
        public void Changes_are_found_in_rounding_prior_periods_and_each_stored_subsidiary_field()
        {
            var (presenter, view, model, rows) = Dialog();
            Assert.False(presenter.ConsolidationHasChanges());

            presenter.RoundingChanged(new RoundingViewModel { RoundingOptions = ConsolidationRoundingOptions.Thousand, Name = "1000" });
            Assert.True(presenter.ConsolidationHasChanges());
            // Restoring the original rounding first means the next true result comes from the
            // prior periods alone.
            presenter.RoundingChanged(new RoundingViewModel { RoundingOptions = view.ViewModel.OriginalRounding });
            presenter.NumberOfPriorPeriodsChanged(2);
            Assert.True(presenter.ConsolidationHasChanges());
            presenter.NumberOfPriorPeriodsChanged(0);

            rows[1].SubsidiaryColumnId = 4;   // stored null, now a column
            Assert.True(presenter.ConsolidationHasChanges());
            rows[1].SubsidiaryColumnId = null;
            // Each stored field is compared on its own, so one changed abbreviation is enough.
            rows[2].Abbreviation = "N";
            Assert.True(presenter.ConsolidationHasChanges());
            rows[2].Abbreviation = "North";
            model.Stored.RemoveAt(0);   // a row the binder does not hold yet
            Assert.True(presenter.ConsolidationHasChanges());

            // Without a consolidated trial balance nothing is compared, so no change is reported
            // even with a row missing from the store.
            view.ViewModel.CurrentConsolidated = null;
            Assert.False(presenter.ConsolidationHasChanges());
        }
    }
}
