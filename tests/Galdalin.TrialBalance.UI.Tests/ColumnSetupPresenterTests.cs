using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.UI.MVP.ColumnSetup;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class ColumnSetupPresenterTests
    {
        /// <summary>
        /// Only Id and VarianceType vary between tests; every other member is fixed or null.
        /// </summary>
        private sealed class Column : IColumnEntity
        {
            public ITrialBalanceEntity TrialBalance => null;
            public short Id { get; set; }
            public short? ReferencedId => null;
            public IBalanceTypeEntity BalanceType => null;
            public short? PriorPeriodNumber => null;
            public IPriorPeriodEntity PriorPeriod => null;
            public string Description => "Balance";
            public string Abbreviation => "Bal";
            public string Formula => null;
            public bool IsCalculated => false;
            public VarianceType VarianceType { get; set; }
            public IColumnEntity SumOfBetween => null;
            public IColumnEntity And => null;
            public IColumnEntity PriorYearColumn => null;
            public IEnumerable<IColumnEntity> PriorPeriodColumns => new IColumnEntity[0];
            public void Handle(ColumnUpdateRequest request) { }
        }

        /// <summary>
        /// Only Column is read by the editor checks; sequence and reference members stay fixed.
        /// </summary>
        private sealed class ViewColumn : IViewColumnEntity
        {
            public IColumnEntity Column { get; set; }
            public short Sequence => 0;
            public IViewColumnEntity LeftWpRefViewColumn => null;
            public IViewColumnEntity RightWpRefViewColumn => null;
            public void Handle(ViewColumnUpdateRequest request) { }
        }

        /// <summary>
        /// Setters discard their values, so the presenter sees only SelectedViewColumn and what it
        /// sets there.
        /// </summary>
        private sealed class View : IColumnSetupView
        {
            public TrialBalanceColumnSetupViewModel TrialBalance { get; set; }
            public IEnumerable<TrialBalanceColumnSetupViewModel> TrialBalances { set { } }
            public ITbviewEntity Tbview { get; set; }
            public IEnumerable<ITbviewEntity> Tbviews { set { } }
            public BalanceTypeColumnSetupViewModel BalanceType { get; set; }
            public BindingList<BalanceTypeColumnSetupViewModel> BalanceTypes { set { } }
            public IEnumerable<IColumnEntity> Columns { set { } }
            public IEnumerable<IColumnEntity> SelectedColumns => new IColumnEntity[0];
            public void RefreshColumnText(ViewColumnColumnSetupViewModel viewColumnViewModel) { }
            public FilterableBindingList<ColumnColumnSetupViewModel> SumOfBetweenAndColumns { set { } }
            public BindingList<ViewColumnColumnSetupViewModel> ViewColumns { set { } }
            public ViewColumnColumnSetupViewModel SelectedViewColumn { get; set; }
            public void EnableViewColumnsEditing(bool enable) { }
            public void EnableUp(bool enable) { }
            public void EnableDown(bool enable) { }
            public void EnableRight(bool enable) { }
            public void EnableLeft(bool enable) { }
            public void EnableAddVariance(bool enable) { }
            public void EnableDeleteVariance(bool enable) { }
            public void SetTbView(ITbviewEntity view) { }
            public void AttachToPresenter(ColumnSetupPresenter presenter) { }
        }

        [Fact]
        public void Column_setup_offers_formula_editors_only_on_balance_columns()
        {
            var view = new View();
            // Null dependencies are enough because the editor check reads only the selected view
            // column.
            var presenter = new ColumnSetupPresenter(null, null, null, null, view);

            // Sum of/between is edited only on the balance columns that have choices for it.
            view.SelectedViewColumn = new ViewColumnColumnSetupViewModel(new ViewColumn { Column = new Column { Id = 3, VarianceType = VarianceType.NoVariance } });
            Assert.False(presenter.HandleViewColumnsShowingEditor("SumOfBetweenId"));
            // ColumnB has sum-of/between choices, so both of its operand editors open.
            view.SelectedViewColumn = new ViewColumnColumnSetupViewModel(new ViewColumn { Column = new Column { Id = (short)ColumnId.ColumnB, VarianceType = VarianceType.NoVariance } });
            Assert.True(presenter.HandleViewColumnsShowingEditor("SumOfBetweenId"));
            Assert.True(presenter.HandleViewColumnsShowingEditor("AndId"));
            // Field names other than the two operands never open an editor, known or not.
            Assert.False(presenter.HandleViewColumnsShowingEditor("Name"));
            Assert.False(presenter.HandleViewColumnsShowingEditor("NoSuchField"));

            // A variance column compares two columns fixed when it was added: neither operand is edited here.
            view.SelectedViewColumn = new ViewColumnColumnSetupViewModel(new ViewColumn { Column = new Column { Id = 30, VarianceType = VarianceType.ThisVsLastAbsolute } });
            Assert.True(view.SelectedViewColumn.Absolute);
            Assert.False(presenter.HandleViewColumnsShowingEditor("SumOfBetweenId"));
            Assert.False(presenter.HandleViewColumnsShowingEditor("AndId"));
        }
    }
}
