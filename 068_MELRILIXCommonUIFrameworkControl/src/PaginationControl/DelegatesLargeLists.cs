/*
 * Declares the callback signatures a paginated multi-select grid uses: column sorting with paging
 * parameters, including or excluding a single DataRecord, picking one item, and several
 * notifications that each pass the current list of selected GaldalinPaginationForMultiSelectSource
 * entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using MELRILIX.CommonUIFramework.Controls.PaginationControl;
using Infragistics.Windows.DataPresenter;
using Melrilix.CommonUIFramework.Controls.Interface;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    /// <summary>
    /// Receives the paging parameters together with the sorted column's header text, its label and
    /// the new direction.
    /// </summary>
    public delegate void GridPageChangeColumnSortedEvent(GridDataParameter gridDataParameter, string strColumnHeader, string strColumnLabel, ListSortDirection _sortOrder);

    public delegate void PageGridExcludeSelected(DataRecord currentDataRecord);

    public delegate void PageGridIncludeSelected(DataRecord currentDataRecord);

    public delegate void PageGridItemSelected(GaldalinPaginationForMultiSelectSource selectedItem);

    public delegate void PaginationColumnHeaderSelectionChanged(List<GaldalinPaginationForMultiSelectSource> SelectedEntities);

    public delegate void PaginationEnterClicked(List<GaldalinPaginationForMultiSelectSource> SelectedEntities);

    /// <summary>
    /// Passes both the full selected list and a single item, so a handler can treat one item apart
    /// from the rest.
    /// </summary>
    public delegate void PaginationItemsSelected(List<GaldalinPaginationForMultiSelectSource> SelectedEntities, GaldalinPaginationForMultiSelectSource selectedItem);

    /// <summary>
    /// Has the same shape as RoutedEventHandler, so a WPF click handler method can be bound to it
    /// directly.
    /// </summary>
    public delegate void PaginationRecordCheckboxClicked(object sender, RoutedEventArgs e);

    public delegate void PaginationRowMouseDoubleClicked(List<GaldalinPaginationForMultiSelectSource> SelectedEntities);

    public delegate void PaginationSelectedItemsChanged(List<GaldalinPaginationForMultiSelectSource> SelectedEntities);
}
