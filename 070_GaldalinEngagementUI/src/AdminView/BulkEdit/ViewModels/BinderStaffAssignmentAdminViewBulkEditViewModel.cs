/*
 * Assigns every staff member the user ticks to every binder picked in the admin view, as one
 * AssignBinderStaffRequest sent through the context's request sink. The factory supplies the
 * binders and the staff rows. The form reads the title, text, captions and rows, then calls
 * ExecuteBulkAction with the ticked rows. Outcomes reach the user through the message helper: a
 * warning when nothing is selected, an error when the binder lock fails, or a tally on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.UI.Helpers;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
  public class BinderStaffAssignmentAdminViewBulkEditViewModel : IAdminViewBulkEditViewModel
  {
    private readonly List<IAdminViewBulkEditRowViewModel> _rowViewModels;
    private readonly IContext _context;
    private readonly IMessageHelper _messageHelper;
    private readonly List<IBinderEntity> _binders;
    public string FormTitle { get { return Resources.ASSIGN_STAFF_FORM_TITLE; } }
    public string FormText { get { return Resources.ASSIGN_STAFF_INSTRUCTION; } }
    /// <summary>
    /// A single caption, built as a new list on every read.
    /// </summary>
    public List<string> ColumnCaptions { get { return new List<string>() { Resources.ASSIGN_STAFF_COLUMN_HEADER }; } }
    public List<IAdminViewBulkEditRowViewModel> RowViewModels { get { return _rowViewModels; } }

    public BinderStaffAssignmentAdminViewBulkEditViewModel(IContext context, IMessageHelper messageHelper, List<IBinderEntity> binders, List<IAdminViewBulkEditRowViewModel> rowViewModels)
    {
      _context = context;
      _messageHelper = messageHelper;
      _binders = binders;

      _rowViewModels = rowViewModels;
    }

    /// <summary>
    /// Returns true only when the sink reports Handled; an empty selection or any other result
    /// returns false.
    /// </summary>
    public bool ExecuteBulkAction(List<IAdminViewBulkEditRowViewModel> selectedRows)
    {
      // An empty selection stops before any request is sent, so nothing is changed.
      if (!selectedRows.Any())
      {
        _messageHelper.Show(Resources.ASSIGN_STAFF_ERR_NO_SELECTIONS, Resources.ASSIGN_STAFF_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      }

      // Each row's ItemId holds the staff guid string exposed by
      // TeamAdminViewBulkEditRowStaffView, and it is wrapped back into a StaffGuid here.
      var request = new AssignBinderStaffRequest
      {
        Staff = selectedRows.Select(r => new Engagement.Infrastructure.Guids.StaffGuid(r.ItemId)).ToList(),
        Binders = _binders,
        LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
      };
      // Any result but Handled (the handler's NotHandled, e.g. a failed lock) stops the success
      // message.
      if (_context.RequestSink.Handle(request) != Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.Handled)
      {
        // A lock failure is the only failure given its own message; other failures return false
        // without a message.
        if(request.BinderLockFailed)
        {
          _messageHelper.Show(Resources.LOCK_BINDERS_ERR, Resources.LOCK_BINDERS_ERR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return false;
      }

      // The tally is the number of binder-staff pairs, computed from the counts rather than read
      // from the request. For example, 3 binders and 2 ticked staff report 6.
      DisplaySuccessfulStats(_binders.Count * selectedRows.Count);
      return true;
    }

    private void DisplaySuccessfulStats(int successFulCount)
    {
      // Staff assignment never reports skips, so the skipped count is passed as 0 with empty
      // reason text.
      var skippxt = string.Empty;
      var assign = string.Format(Resources.BULK_EDIT_MSG_STAFF_SUCCESSFUL_TALLY, "Assign", "assigned", successFulCount, 0, skippxt);
      _messageHelper.Show(assign, Resources.ASSIGN_STAFF_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
  }
}
