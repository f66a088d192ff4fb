using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.UI.MVP.TickmarkDefinition;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TickmarkDefinitionTests
    {
        // The tickmark table of the binder: names already used by other tickmarks.
        private sealed class TickmarkTable : ITickmarkQueries, ITickmarkFilsystem
        {
            public readonly Dictionary<string, int> Names = new Dictionary<string, int>();
            public bool TickmarkExists(string tickmarkId) => false;
            /// <summary>
            /// A name counts as used only when another tickmark holds it. A tickmark keeps its own
            /// name, while a new one (null id) clashes with any holder.
            /// </summary>
            public bool TickmarkNameIsUsed(int? tickmarkId, string name) => Names.TryGetValue(name, out var id) && id != tickmarkId;
            public bool TickmarkNameIsUnused(int? tickmarkId, string name) => !TickmarkNameIsUsed(tickmarkId, name);
            public List<TickmarkRequestModel> AllTickmarks() => new List<TickmarkRequestModel>();
            public string TickmarkDatabaseDirectory => System.IO.Path.GetTempPath();
            public void CopyImageFileToDbPath(string filePath) { }
            public string DbFilePath(string filePath) => filePath;
            public bool ImageExists(string filename) => true;
        }

        private static (TickmarkDefinitionPresenter, TickmarkTable) Presenter(ITickmarkCommands commands = null)
        {
            var table = new TickmarkTable();
            // "Agreed" belongs to tickmark 1, so a new tickmark may not take it.
            table.Names["Agreed"] = 1;
            return (new TickmarkDefinitionPresenter(table, table, new TickmarkValidator(table, table), commands, null), table);
        }

        private sealed class Commands : ITickmarkCommands
        {
            public readonly List<int> Deleted = new List<int>();
            public void InsertNewTickmark(TickmarkRequestModel request) { }
            public void DeleteTickmark(int tickmarkId) => Deleted.Add(tickmarkId);
            public void UpdateTickkmark(TickmarkRequestModel request) { }
        }

        private static string ErrorOf(TickmarkViewModel vm, string field) => ((IDataErrorInfo)vm)[field];

        [Fact]
        public void Defining_a_new_tickmark_validates_its_name_and_is_ready_once_name_and_description_are_set()
        {
            var (presenter, _) = Presenter();
            var vm = presenter.GetDefaultViewModel();
            Assert.False(presenter.IsReadyForSave(vm));

            vm.Name = "Agreed";
            presenter.ValidateTickmarkName(vm, vm.Name);
            Assert.False(string.IsNullOrEmpty(ErrorOf(vm, "Name")));   // the name is in use
            Assert.True(vm.HasErrorsOrNeedsEdits());

            vm.Name = "Footed";
            presenter.ValidateTickmarkName(vm, vm.Name);
            Assert.True(string.IsNullOrEmpty(ErrorOf(vm, "Name")));
            vm.Description = "Footed and cross-footed";
            Assert.True(presenter.IsReadyForSave(vm));
            Assert.False(vm.HasErrorsOrNeedsEdits());
        }

        [Fact]
        public void A_field_error_stays_while_another_field_is_validated_and_full_validation_starts_afresh()
        {
            var (presenter, _) = Presenter();
            var vm = presenter.GetDefaultViewModel();
            // At 51 characters the name is too long. Checking the description afterwards must not
            // clear that error.
            vm.Name = new string('x', 51);
            vm.Description = "Traced";
            presenter.ValidateTickmarkName(vm, vm.Name);
            presenter.ValidateTickmarkDescription(vm, vm.Description);
            Assert.False(string.IsNullOrEmpty(ErrorOf(vm, "Name")));   // too long, kept

            vm.Name = "Traced";
            // Full validation clears earlier field errors and checks again, so the shortened name
            // now passes.
            presenter.ValidateTickmark(vm);
            Assert.True(string.IsNullOrEmpty(ErrorOf(vm, "Name")));
            // A field the view model does not have is rejected rather than stored.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => vm.SetFieldError("Colour", "x"));
        }

        [Fact]
        public void Deleting_a_selection_with_an_unsaved_row_still_deletes_the_saved_rows_after_it()
        {
            var commands = new Commands();
            var (presenter, _) = Presenter(commands);
            // The unsaved middle row has no id. It is skipped without stopping the loop, so 5 is
            // still deleted after 2.
            presenter.DeleteTickmarks(new List<TickmarkViewModel>
            {
                new TickmarkViewModel { Id = 2 }, presenter.GetDefaultViewModel(), new TickmarkViewModel { Id = 5 }
            });
            Assert.Equal(new[] { 2, 5 }, commands.Deleted);
        }

        [Fact]
        public void Cancelling_an_edit_returns_to_the_values_before_the_whole_edit()
        {
            var vm = new TickmarkViewModel { Id = 4, Name = "Agreed", Description = "Agreed to statement" };
            // The values at this point become the baseline that HasEdits and CancelEdit go back
            // to.
            vm.SetInitalized();
            Assert.False(vm.HasEdits());

            vm.Name = "Agreed2";
            vm.Description = "Changed";
            Assert.True(vm.HasEdits());
            vm.CancelEdit();
            Assert.Equal("Agreed", vm.Name);
            Assert.Equal("Agreed to statement", vm.Description);
            Assert.False(vm.HasEdits());

            vm.Description = "";   // missing description: the edit is kept open for cancelling
            vm.EndEditIfNoErrors();
            vm.CancelEdit();
            Assert.Equal("Agreed to statement", vm.Description);
        }
    }
}
