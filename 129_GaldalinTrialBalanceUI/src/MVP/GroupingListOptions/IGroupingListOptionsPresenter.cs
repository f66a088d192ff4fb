/*
 * Declares the presenter for the grouping-list options grid. The grid's rows reach it as ADO.NET
 * DataRowView and DataView objects. Cell-level calls carry an integer cell index with the row.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    using Galdalin.TrialBalance.BL;
    using System.Data;

    public interface IGroupingListOptionsPresenter
    {
        ICommandContext CommandContext { get; }

        void RefreshView();
        void HandleImport(DataView dataView);
        void HandleFormClosed(DataRowView activeDataRowView, bool isReadOnlyMode);
        void HandleDelete(DataRowView activeRowView);
        void HandleCopy(DataRowView fromRowView);
        void HandleNew(DataView dataView);
        void HandleExport(DataRowView activeDataRowView);
        void HandleCellChanged(int cellIndex, DataRowView activeRowView);
        /// <summary>
        /// Gets the proposed text before it is committed, so a false result lets the view reject
        /// the edit.
        /// </summary>
        bool AreCellChangesValid(int cellIndex, string newValue, DataRowView activeDataRowView);
        bool IsM3StatusProcessable(DataRowView dataRowView);
        void CancelEdit(int rowView, DataRowView dataRowView);
        bool CanEdit(int cellIndex, DataRowView dataRowView);
    }
}
