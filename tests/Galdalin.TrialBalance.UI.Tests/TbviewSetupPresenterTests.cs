using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.UI.MVP.Tbview;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TbviewSetupPresenterTests
    {
        private sealed class View : ITbviewSetupView
        {
            public BindingList<TbviewViewModel> List;
            public bool CopyEnabled, DeleteEnabled;
            public TbviewSetupViewModel ViewModel { get; set; }
            public BindingList<TbviewViewModel> Tbviews { set { List = value; } }
            /// <summary>
            /// The first row stands for the selection.
            /// </summary>
            public TbviewViewModel SelectedTbview => List.FirstOrDefault();
            public void AttachToPresenter(ITbviewSetupPresenter presenter) { }
            public DialogResult ShowDialog() => DialogResult.OK;
            public void SelectTbviewByName(string name) { }
            public void SetGridEditable(bool readOnly) { }
            public void EnableAdd(bool enable) { }
            public void EnableCopy(bool enable) { CopyEnabled = enable; }
            public void EnableDelete(bool enable) { DeleteEnabled = enable; }
            public void Dispose() { }
        }

        private sealed class Tbview : ITbviewEntity
        {
            public short Id { get; set; }
            public string Name { get; set; }
            public IEnumerable<IViewColumnEntity> ViewColumns => Enumerable.Empty<IViewColumnEntity>();
            public void Handle(ViewColumnAddRequest request) { }
            public void Handle(TbviewCopyAllColumnsRequest request) { }
            public void Handle(ViewColumnDeleteRequest request) { }
            public void Handle(TbviewUpdateRequest request) { }
        }

        private sealed class Model : ITbviewSetupModel
        {
            public ITrialBalanceEntity TrialBalance => null;
            public IEnumerable<ITbviewEntity> Tbviews { get; set; }
        }

        private static (TbviewSetupPresenter, View) Dialog(params string[] names)
        {
            var view = new View();
            // Ids start at 1 in name order, so "Standard" is id 1.
            var model = new Model { Tbviews = names.Select((n, i) => new Tbview { Id = (short)(i + 1), Name = n }).ToList() };
            var presenter = new TbviewSetupPresenter(null, null, model, view, null, true);
            presenter.InitializeView();
            return (presenter, view);
        }

        [Fact]
        public void Views_dialog_proposes_unused_names_and_never_deletes_the_last_view()
        {
            var (presenter, view) = Dialog("Standard", "Copy of Standard");
            Assert.Equal("New View", presenter.GetInitialName(null));
            // "Copy of Standard" is taken, so the proposed copy name gains the suffix " (2)".
            Assert.Equal("Copy of Standard (2)", presenter.GetInitialName(view.List[0]));
            Assert.True(view.DeleteEnabled);
            // The initial selection is the first view's id.
            Assert.Equal((short)1, presenter.FinalSelection);

            var (single, singleView) = Dialog("Standard");
            Assert.True(singleView.CopyEnabled);
            // A single view can still be copied, but deleting it stays disabled.
            Assert.False(singleView.DeleteEnabled);
            // A row the grid adds waits to be added; cancelling it drops it again.
            var added = singleView.List.AddNew();
            Assert.True(added.IsPendingAdd);
            single.CancelPendingAdd(added);
            Assert.Single(singleView.List);
        }
    }
}
