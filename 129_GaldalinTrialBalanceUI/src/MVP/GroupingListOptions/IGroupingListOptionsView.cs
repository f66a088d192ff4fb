/*
 * Declares the grouping-list options window: a grid bound to a DataView, switches for buttons and
 * read-only mode, and the visibility of the M3 status column.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    using System.Data;
    using IViews;

    public interface IGroupingListOptionsView : IGenericBaseView<GroupingListOptionsPresenter>
    {
        DataView GridDataSource { get; set; }

        void EnableNewButton(bool enable);
        void EnableCloseButton(bool enable);
        void SetFocusNameCellInRowWithId(int newId);
        void SetGridM3StatusVisibility(bool showM3SelectedColumn);
        void SetReadOnlyMode(bool isReadOnly);

        /// <summary>
        /// Can be read and set, so the id of the grouping list selected when the window closes can
        /// be handed back to the caller.
        /// </summary>
        int SelectedIdOnClose { get; set; }
    }
}
