using Galdalin.Engagement.UI.AdminView.BulkEdit;
using Galdalin.Engagement.UI.AdminView.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.UI.AdminView
{
    /// <summary>
    /// Contract between the admin screen and its presenter; the view raises user actions here and
    /// the presenter decides what to load, save or edit.
    /// </summary>
    public interface IAdminViewPresenter
    {
        /// <summary>
        /// Refreshes the View
        /// </summary>
        void RefreshView();

        /// <summary>
        /// Rebuilds a Devex Grid
        /// </summary>
        /// <param name="viewModel">The view model is the the definition of the devexpress grid layout/columns/settings</param>
        /// <param name="displayFiltered">if true, uses the filters in the viewModel, otherwise show all</param>
        void HandleLoadReport(AdminViewListItemViewModel viewModel, bool displayFiltered = true);

        /// <summary>
        /// Save a grid XML document to the Viewmodel
        /// </summary>
        /// <param name="viewModel">The ViewModel that defines this list view layout</param>
        /// <param name="gridXml">The Xml form of the grid Layout</param>
        void HandleSaveCustomViewInputBox(AdminViewListItemViewModel viewModel, string gridXml);

        /// <summary>
        /// Removes the custom view from the provide viewModel
        /// </summary>
        /// <param name="viewModel">The viewModel to remove a custom view from</param>
        /// <returns>true if the View was removed, false if the View was not removed</returns>
        bool HandleRemoveCustomViewInputBox(AdminViewListItemViewModel viewModel);

        /// <summary>
        /// Applies doBulkAction to the given grid rows of selectedAdminView; rows are passed as
        /// plain objects, so each implementation must cast them to the row type the view holds.
        /// </summary>
        void HandleBulkOperation(DoBulkOperation doBulkAction, List<object> adminViewRows, AdminViewListItemViewModel selectedAdminView);
    }
}
