/*
 * Unassigns license types from staff members in one bulk request after the user confirms a
 * warning. ExecuteBulkAction asks a Yes/No question and builds a
 * BulkUnassignLicenseFromStaffRequest from the pairs given at construction plus the logged-in
 * staff guid. It hands the request to the context's request sink, then reads the counts from the
 * request's Result to show a summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Helpers;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    public class StaffLicenseUnassignmentAdminViewBulkOperation : IAdminViewBulkOperation
    {
        private readonly List<(ILicenseTypeEntity licenseTypeEntity, StaffGuid staffGuid)> _staffLicenses;
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;

        public StaffLicenseUnassignmentAdminViewBulkOperation(IContext context,
            IMessageHelper messageHelper,
            List<(ILicenseTypeEntity licenseTypeEntity, StaffGuid staffGuid)> staffLicenses)
        {
            _context = context;
            _messageHelper = messageHelper;
            _staffLicenses = staffLicenses;
        }

        public bool ExecuteBulkAction()
        {
            var proceedWithBulkEdit = _messageHelper.Show(Resources.UNASSIGN_LICENSES_WARNING_MSG_PRIOR_TO_EXECUTE,
                Resources.UNASSIGN_LICENSE_MSG_TITLE,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);
            // Only an explicit No cancels and returns false; any other dialog result goes on with
            // the unassignment.
            if (proceedWithBulkEdit == DialogResult.No)
            {
                return false;
            }

            var request = new BulkUnassignLicenseFromStaffRequest()
            {
                StaffLicenses = _staffLicenses,
                LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
            };
            _context.RequestSink.Handle(request);

            // Result is read from the same request object after Handle returns, so the handler
            // must fill it in. The not-unassigned count is passed first, as the skipped figure.
            DisplaySuccessfulStats(request.Result.StaffLicensesNotUnassigned.Count,
                request.Result.StaffLicensesUnassigned.Count);
            return true;
        }

        private void DisplaySuccessfulStats(int skippedStaffCount, int successFulCount)
        {
            // The skip reason is added only when at least one pair was skipped. For example, 5
            // unassigned and 0 skipped gives the tally with an empty reason.
            var skippedReason = skippedStaffCount > 0 ? Resources.UNASSIGN_LICENSE_REASON_SKIPPED_WM : string.Empty;
            var msgText = string.Format(Resources.BULK_EDIT_MSG_LICENSE_SUCCESSFUL_TALLY, "unassign", "unassigned",
                successFulCount, skippedStaffCount, skippedReason);
            _messageHelper.Show(msgText, Resources.UNASSIGN_LICENSE_MSG_TITLE, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
}
