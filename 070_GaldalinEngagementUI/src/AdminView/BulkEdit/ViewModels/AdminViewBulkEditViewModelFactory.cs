/*
 * Builds the bulk-edit view model for the chosen bulk operation. The selected admin-view rows go
 * through the translator to become binders or staff guids. The candidate items come from the
 * context as row view models, and both go to the matching view model with a new MessageHelper.
 * Operations without a case here get null.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Helpers;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
  public class AdminViewBulkEditViewModelFactory
  {
    private readonly IAdminViewTranslator _adminViewTranslator;

    public AdminViewBulkEditViewModelFactory(IAdminViewTranslator adminViewTranslator)
    {
      _adminViewTranslator = adminViewTranslator;
    }

    /// <summary>
    /// The selected rows are the targets that get edited, while the rows of the returned view model
    /// are the choices offered to the user; callers must handle the null return for unsupported
    /// operations.
    /// </summary>
    public IAdminViewBulkEditViewModel CreateViewModel(DoBulkOperation typeEditAction, IContext context, List<object> adminViewRows)
    {
      // pull real objects out of the selected rows
      // ... build apropropriate view model
      switch (typeEditAction)
      {
        case DoBulkOperation.AssignTeams:
          {
            var binders = _adminViewTranslator.GetBindersFromAdminView(adminViewRows);
            // Only teams not marked Deleted are offered as choices.
            var allTeams = context.GetAllTeams().Where(t => t.Deleted == false);

            var rows = allTeams.Select(t => new TeamAdminViewBulkEditRowView(t)).ToList<IAdminViewBulkEditRowViewModel>();
            return new BinderTeamAssignmentAdminViewBulkEditViewModel(context, new MessageHelper(), binders, rows);
          }

        case DoBulkOperation.AssignStaff:
          {
            var binders = _adminViewTranslator.GetBindersFromAdminView(adminViewRows);
            // Only the Deleted flag is filtered, so inactive staff still appear; their row view
            // labels them "(inactive)".
            var allStaff = context.GetAllStaff().Where(st => st.Deleted == false);


            var rows = allStaff.Select(s => new TeamAdminViewBulkEditRowStaffView(s)).ToList<IAdminViewBulkEditRowViewModel>();
            return new BinderStaffAssignmentAdminViewBulkEditViewModel(context, new MessageHelper(), binders, rows);
          }

        case DoBulkOperation.AssignLicense:
          {
            // For license assignment the selected rows are read as staff guids, not binders,
            // because licenses are given to staff.
            var staff = _adminViewTranslator.GetStaffFromLicenseByStaffView(adminViewRows);

            // Drops the WorkpaperManagement license type and any type whose LicenseCount is zero
            // or negative, so those licenses never appear as choices.
            var licenses = context.GetAllLicenseTypes().Where(t => t.LicenseGuid != LicenseTypeGuidConstants.WorkpaperManagement && t.LicenseCount > 0);
            var rows = licenses.Select(s => new AdminViewBulkEditRowLicenseView(s)).ToList<IAdminViewBulkEditRowViewModel>();
            return new LicensesByStaffAssignmentAdminViewBulkEditViewModel(context, new MessageHelper(), staff, rows);
          }
      }

      return null;
    }
  }
}
