/*
 * Backs a bulk-edit form that assigns teams to a fixed set of binders. The properties supply the
 * form's title, instructions, single column header and team rows. ExecuteBulkAction runs with the
 * rows the user picked and turns each row's ItemId into a TeamGuid. It then sends one
 * AssignBinderTeamsRequest, carrying those guids and all the binders, through the context's
 * request sink. A binder lock failure gets an error box, any other failure returns false, and
 * success shows a tally message.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.UI.Helpers;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
    public class BinderTeamAssignmentAdminViewBulkEditViewModel : IAdminViewBulkEditViewModel
    {
        #region fields
        private readonly List<IAdminViewBulkEditRowViewModel> _bulkEditRowViewModels;
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;
        /// <summary>
        /// These are the binders every selected team is assigned to; the same list feeds both the
        /// request and the success count.
        /// </summary>
        private readonly List<IBinderEntity> _binders;
        #endregion
        #region properties
        [Log(AttributeExclude = true)]
        public string FormTitle
        {
            get { return Resources.ASSIGN_TEAMS_FORM_TITLE; }
        }
        [Log(AttributeExclude = true)]
        public string FormText
        {
            get { return Resources.ASSIGN_TEAMS_INSTRUCTION; }
        }
        [Log(AttributeExclude = true)]
        public List<string> ColumnCaptions
        {
            // A new single-entry list is built on each read.
            get { return new List<string> { Resources.ASSIGN_TEAMS_COLUMN_HEADER }; }
        }
        public List<IAdminViewBulkEditRowViewModel> RowViewModels
        {
            get { return _bulkEditRowViewModels; }
        }
        #endregion
        #region constructors
        public BinderTeamAssignmentAdminViewBulkEditViewModel(IContext context, IMessageHelper messageHelper, List<IBinderEntity> binders, List<IAdminViewBulkEditRowViewModel>  bulkEditRowViewModels)
        {
           _context = context;
           _messageHelper = messageHelper;
           _binders = binders;
           _bulkEditRowViewModels = bulkEditRowViewModels;
        }
        #endregion
        #region IAdminViewBulkOperation
        public bool ExecuteBulkAction(List<IAdminViewBulkEditRowViewModel> selectedRows)
        {
            // With no rows selected, the user is warned and no request is sent.
            if (!selectedRows.Any())
            {            
                _messageHelper.Show(Resources.ASSIGN_TEAMS_ERR_NO_SELECTIONS, Resources.ASSIGN_TEAMS_MSG_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            var request = new AssignBinderTeamsRequest
            {
                TeamGuids = selectedRows.Select(r=>new TeamGuid(r.ItemId)).ToList(),
                Binders = _binders,
                LoggedInStaffGuid = LoggedInUserInfo.LoggedInUserStaffGuid
            };
           
            // Only Ok counts as success here. A binder lock failure gets an error box, and every
            // other result returns false silently.
            if (_context.RequestSink.Handle(request) != RequestResult.Ok)
            {
                if (request.BinderLockFailed)
                {
                    _messageHelper.Show(Resources.LOCK_BINDERS_ERR, Resources.LOCK_BINDERS_ERR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            // The tally is binders times selected teams, computed here rather than read from the
            // request. For example, 3 binders and 2 teams report 6.
            DisplaySuccessfulStats(_binders.Count * selectedRows.Count);
            return true;
        }
        private void DisplaySuccessfulStats(int successFulCount)
        {
            // The skipped count is passed as 0 with an empty reason, so the shared tally format
            // shows no skips.
            string resultMessage = string.Format(Resources.BULK_EDIT_MSG_TEAMS_SUCCESSFUL_TALLY, "Assign", "assigned", successFulCount, 0, string.Empty);
            _messageHelper.Show(resultMessage, Resources.ASSIGN_TEAMS_MSG_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
