/*
 * Removes team assignments from a list of binder and team pairs, asking the user to confirm first
 * and reporting each outcome in a message box. ExecuteBulkAction sends one
 * UnassignBinderTeamsRequest through the context's request sink. It returns false when the list is
 * empty, the user answers No, or the request fails. Otherwise it shows how many pairs were
 * unassigned and how many were skipped, and returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.UI.Helpers;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    public class BinderTeamUnassignmentAdminViewBulkOperation : IAdminViewBulkOperation
    {
        /// <summary>
        /// Each tuple names a binder and the team to take off it. The list is handed to the request
        /// as is.
        /// </summary>
        private readonly List<(IBinderEntity binder, ITeamEntity team)> _binderTeams;
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;

        public BinderTeamUnassignmentAdminViewBulkOperation(IContext context, IMessageHelper messageHelper,
            List<(IBinderEntity binder, ITeamEntity team)> binderTeams)
        {
            _context = context;
            _messageHelper = messageHelper;
            _binderTeams = binderTeams;
        }

        [FunctionTrace]
        public bool ExecuteBulkAction()
        {
            // With nothing to unassign, only a warning is shown and no request is sent.
            if (!_binderTeams.Any())
            {
                _messageHelper.Show(Resources.UNASSIGN_TEAMS_MSG_ALL_BINDERS_UNASSIGNED,
                    Resources.UNASSIGN_TEAMS_MSG_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Only an explicit No cancels. Any other answer goes on to send the request.
            if (DialogResult.No == _messageHelper.Show(
                    Resources.UNASSIGN_TEAMS_WARNING_MSG_PRIOR_TO_EXECUTE,
                    Resources.UNASSIGN_TEAMS_MSG_TITLE,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                return false;

            var binderTeams = new UnassignBinderTeamsRequest
            {
                BinderTeams = _binderTeams,
                LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
            };
            
            // A lock failure gets its own error message. Any other failure returns false without
            // telling the user.
            if(_context.RequestSink.Handle(binderTeams) == RequestResult.Failed)
            {
                if(binderTeams.BinderLockFailed)
                {
                    _messageHelper.Show(Resources.LOCK_BINDERS_ERR, Resources.LOCK_BINDERS_ERR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            
            // Result is read only after the request has not failed, so both count lists come from
            // a completed run.
            DisplaySuccessfulStats(binderTeams.Result.BinderTeamsNotUnassigned.Count, binderTeams.Result.BinderTeamsUnassigned.Count);
            return true;
        }
        
        
        private void DisplaySuccessfulStats(int skippedTeamsCount, int successFulCount)
        {
            // The skip reason is added only when something was skipped. For example, 4 unassigned
            // and 0 skipped gives an empty reason.
            var reason = skippedTeamsCount > 0 ? Resources.UNASSIGN_TEAMS_REASON_SKIPPED : string.Empty;

            // Arguments are passed in the order the tally template expects: verb, past tense,
            // success count, skipped count, then reason.
            string msg = string.Format(
                Resources.BULK_EDIT_MSG_TEAMS_SUCCESSFUL_TALLY,
                "Unassign",
                "unassigned",
                successFulCount,
                skippedTeamsCount,
                reason);
            
            _messageHelper.Show(msg, Resources.UNASSIGN_TEAMS_MSG_TITLE,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
