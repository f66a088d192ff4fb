/*
 * Defines what the admin view offers its presenter: a bindable list of admin views, showing and
 * hiding progress, and loading a view model; it also holds the logged-in staff identifier as
 * shared static state.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.AdminView.BulkEdit;
using Galdalin.Engagement.UI.AdminView.ViewModel;
using System.ComponentModel;

namespace Galdalin.Engagement.UI.AdminView
{
    public interface IAdminViewView
    {
        BindingList<AdminViewListItemViewModel> AdminViewList { get; set; }

        void ShowProgressBar();

        /// <summary>
        /// Loads the given adminviewViewModel
        /// </summary>
        void LoadView(AdminViewViewModel adminViewViewModel);

        void HideProgressBar();
    }

    public static class LoggedInUserInfo
    {
        /// <summary>
        /// Static, so one value is shared by every caller until something reassigns it.
        /// </summary>
        public static StaffGuid LoggedInUserStaffGuid;
    }
}
