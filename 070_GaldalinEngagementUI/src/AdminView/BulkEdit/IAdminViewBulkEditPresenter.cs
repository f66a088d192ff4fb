using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
    /// <summary>
    /// The Admin View Bulk Edit Presenter Interface
    /// </summary>
    public interface IAdminViewBulkEditPresenter
    {
        /// <summary>
        /// Refreshes the AdminViewBulkEditView
        /// </summary>
        void RefreshView();

        /// <summary>
        /// Saves the bulk edit data
        /// </summary>
        /// <param name="viewRows"> The bulk edit userControl VM</param>
        /// <returns>true if the data is saved, false if the data is not saved</returns>
        bool ProcessBulkEdit(List<IAdminViewBulkEditRowViewModel> viewRows);
    }
}
