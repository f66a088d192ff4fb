using System.Linq;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
    /// <summary>
    /// The view model for a license row in respective bulk edit form
    /// </summary>
    public class AdminViewBulkEditRowLicenseView : IAdminViewBulkEditRowViewModel
    {
        private bool mSelected;
        public readonly Galdalin.Engagement.BL.Entities.ILicenseTypeEntity License;

        public string DisplayText => License.ToString();

        /// <summary>
        /// Licenses available for Binder
        /// </summary>
        public int Avail => License.LicenseCount -
                            License.Licenses.Count(dbc => !dbc.Unassigned);

        /// <summary>
        /// The licence guid is cast through EntityGuid to its string form for use as the row id.
        /// </summary>
        public string ItemId => (string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)License.LicenseGuid;

        public bool IsSelected
        {
            get => mSelected;
            set => mSelected = value;
        }

        public AdminViewBulkEditRowLicenseView(Galdalin.Engagement.BL.Entities.ILicenseTypeEntity license)
        {
            License = license;
        }
    }
}
