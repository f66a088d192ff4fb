/*
 * Gives the license types the user ticks to every staff member selected in the admin view, as one
 * BulkAssignLicenseToStaffRequest sent through the context's request sink. The factory supplies
 * the staff guids and one row per offered license type. The success message is built from the
 * request's Result lists, which separate licenses newly assigned from those not assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.BL.Features.Team;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Helpers;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
  public class LicensesByStaffAssignmentAdminViewBulkEditViewModel : IAdminViewBulkEditViewModel
  {
    private readonly List<IAdminViewBulkEditRowViewModel> _rowViewModels;
    private readonly IContext _context;
    private readonly IMessageHelper _messageHelper;
    private readonly List<StaffGuid> _staff;
    public string FormTitle { get { return Resources.ASSIGN_LICENSE_FORM_TITLE; } }
    public string FormText { get { return Resources.ASSIGN_LICENSE_INSTRUCTION; } }
    /// <summary>
    /// Two captions, one for the license name and one headed "Avail".
    /// </summary>
    public List<string> ColumnCaptions { get { return new List<string>() { Resources.ASSIGN_LICENSE_COLUMN_HEADER, "Avail" }; } }
    public List<IAdminViewBulkEditRowViewModel> RowViewModels { get { return _rowViewModels; } }

    public LicensesByStaffAssignmentAdminViewBulkEditViewModel(IContext context, IMessageHelper messageHelper, List<StaffGuid> staff, List<IAdminViewBulkEditRowViewModel> rowViewModels)
    {
      _context = context;
      _messageHelper = messageHelper;
      _staff = staff;

      _rowViewModels = rowViewModels;
    }

    /// <summary>
    /// Returns false only when nothing is selected; otherwise it returns true after showing the
    /// tally.
    /// </summary>
    public bool ExecuteBulkAction(List<IAdminViewBulkEditRowViewModel> selectedRows)
    {
      if (!selectedRows.Any())
      {
        _messageHelper.Show(Resources.ASSIGN_LICENSE_ERR_NO_SELECTIONS, Resources.ASSIGN_LICENSE_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      }

      // The cast expects every selected row to be an AdminViewBulkEditRowLicenseView, as the
      // factory builds them; any other row type throws InvalidCastException.
      var request = new BulkAssignLicenseToStaffRequest
      {
        Staff = _staff,
        Licenses = selectedRows.Select(r => ((AdminViewBulkEditRowLicenseView)r).License).ToList(),
        LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
      };
      _context.RequestSink.Handle(request);

      // Both counts are read from request.Result after Handle has run. For example, if Result
      // holds 5 assigned and 2 not assigned, the message reports 5 and 2 and adds the skipped
      // reason.
      DisplaySuccessfulStats(request.Result.StaffLicensesAssigned.Count, request.Result.StaffLicensesNotAssigned.Count);
      return true;
    }

    private void DisplaySuccessfulStats(int newelyAssignedCount, int skippedCount)
    {
      // The reason text is added only when at least one license was skipped, so a tally with no
      // skips carries no explanation.
      var skippxt = skippedCount > 0 ? Resources.BULK_EDIT_MSG_LICENSE_REASON_SKIPPED : string.Empty;
      var assign = string.Format(Resources.BULK_EDIT_MSG_LICENSE_SUCCESSFUL_TALLY, "assign", "assigned", newelyAssignedCount, skippedCount, skippxt);
      _messageHelper.Show(assign, Resources.ASSIGN_LICENSE_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
  }
}
