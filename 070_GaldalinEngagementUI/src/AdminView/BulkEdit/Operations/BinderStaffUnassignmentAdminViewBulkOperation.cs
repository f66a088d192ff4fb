/*
 * Unassigns a list of binder and staff pairs in one bulk step. It warns and stops when the list is
 * empty, then asks the user to confirm. After confirmation it sends one UnassignBinderStaffRequest
 * through the context's request sink. On success, the request's lists of unassigned and
 * not-unassigned pairs are counted and shown in a tally message. The pair list comes from the
 * constructor and is read only by ExecuteBulkAction.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.UI.Helpers;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    public class BinderStaffUnassignmentAdminViewBulkOperation : IAdminViewBulkOperation
    {
        #region fields
        /// <summary>
        /// Each entry names one binder and one staff member to separate; the list is handed to the
        /// request as is.
        /// </summary>
        private readonly List<(IBinderEntity Binder, IStaffEntity Staff)> _binderStaff;
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;
        #endregion
        public BinderStaffUnassignmentAdminViewBulkOperation(IContext context, IMessageHelper messageHelper, 
           List<(IBinderEntity Binder, IStaffEntity Staff)> binderStaff )
        {
            _context = context;
            _messageHelper = messageHelper;
            _binderStaff = binderStaff;
        }
        #region IAdminViewBulkOperation
        public bool ExecuteBulkAction()
        {
            // An empty list ends the operation before any confirmation or request, so the method
            // returns false.
            if (!_binderStaff.Any())
            {
                _messageHelper.Show(Resources.UNASSIGN_STAFF_MSG_ALL_BINDERS_UNASSIGNED, Resources.UNASSIGN_STAFF_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Only an explicit No cancels; any other dialog result goes on to send the request.
            if (DialogResult.No == _messageHelper.Show(Resources.UNASSIGN_STAFF_WARNING_MSG_PRIOR_TO_EXECUTE, Resources.UNASSIGN_STAFF_MSG_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {                
                return false;
            }

            var request = new UnassignBinderStaffRequest
            {
                BinderStaff = this._binderStaff,
                LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
            };
                   
            // Any result other than Success returns false. Only a binder lock failure gets an
            // error box, so other failures end without a message here.
            if (_context.RequestSink.Handle(request) != RequestResult.Success)
            {

                if (request.BinderLockFailed)
                {
                    _messageHelper.Show(Resources.LOCK_BINDERS_ERR, Resources.LOCK_BINDERS_ERR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }

            DisplaySuccessfulStats(request.Result.BinderStaffNotUnassigned.Count, request.Result.BinderStaffUnassigned.Count);
            return true;
        }

        private void DisplaySuccessfulStats(int skippedStaffCount, int successFulCount)
        {
            // The skip reason is added only when at least one pair was skipped. For example, 5
            // unassigned and 2 skipped shows the reason, while 5 and 0 passes an empty string.
            var skippedReason = skippedStaffCount > 0 ? Resources.UNASSIGN_STAFF_REASON_SKIPPED : string.Empty;
            string resultMessage = string.Format(Resources.BULK_EDIT_MSG_STAFF_SUCCESSFUL_TALLY, "Unassign", "unassigned", successFulCount, skippedStaffCount, skippedReason);
            _messageHelper.Show(resultMessage, Resources.UNASSIGN_STAFF_MSG_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
