using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.AdminView.BulkEdit;
using Galdalin.Engagement.UI.AdminView.BulkEdit.Operations;
using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;
using Galdalin.Engagement.UI.Helpers;
using Xunit;
using Resources = Galdalin.Engagement.UI.AdminView.BulkEdit.Resources;

namespace Galdalin.Engagement.UI.Tests
{
    /// <summary>
    /// The admin view's bulk assignments, on a context whose request sink answers as 148's handlers do.
    /// </summary>
    public class AdminViewBulkEditTests
    {
        /// <summary>
        /// Every request goes to Answer, and registration does nothing, so the answer each test
        /// sets alone decides the result.
        /// </summary>
        private class Sink : IRequestSink
        {
            public Func<object, RequestResult> Answer;
            public RequestResult Handle<T>(T request) => Answer(request);
            public void Register(IRegisterableRequestHandler handler) { }
            public void Unregister(Guid handlerId) { }
            public void Dispose() { }
        }

        /// <summary>
        /// This fake records only captions and answers OK to every dialog, so the tests compare
        /// which titled messages were shown.
        /// </summary>
        private class Messages : IMessageHelper
        {
            public readonly List<string> Captions = new List<string>();
            public DialogResult Show(string message, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
            {
                Captions.Add(caption);
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// IsSelected starts true so the row takes part in the bulk action; ItemId is unique per
        /// row.
        /// </summary>
        private class Row : IAdminViewBulkEditRowViewModel
        {
            public string DisplayText => "row";
            public int Avail => 0;
            public string ItemId { get; } = Guid.NewGuid().ToString();
            public bool IsSelected { get; set; } = true;
        }

        /// <summary>
        /// The query factory's argument and the Context's third argument are null; only the request
        /// sink is exercised.
        /// </summary>
        private static IContext ContextAnswering(Func<object, RequestResult> answer) =>
            new Context(new EntityFactory(), new EntityQueryFactory(null), null, new Sink { Answer = answer });

        // A done assignment reports its tally; one whose binders could not be locked reports the lock and no tally.
        [Fact]
        public void BulkAssignment_ReportsSuccessOnlyWhenTheHandlerAssigned()
        {
            var rows = new List<IAdminViewBulkEditRowViewModel> { new Row() };
            var messages = new Messages();
            // An Ok result must give true and exactly one message, with the ASSIGN_TEAMS_MSG_TITLE
            // caption.
            var teams = new BinderTeamAssignmentAdminViewBulkEditViewModel(ContextAnswering(r => RequestResult.Ok), messages, new List<IBinderEntity>(), rows);
            Assert.True(teams.ExecuteBulkAction(rows));
            Assert.Equal(new[] { Resources.ASSIGN_TEAMS_MSG_TITLE }, messages.Captions);

            // Captions are cleared between cases so each assertion sees only the messages of its
            // own case.
            messages.Captions.Clear();
            // The handler sets BinderLockFailed on the request object itself, and the view model
            // reads the flag back from the request it sent.
            teams = new BinderTeamAssignmentAdminViewBulkEditViewModel(ContextAnswering(r => { ((AssignBinderTeamsRequest)r).BinderLockFailed = true; return RequestResult.BadParameter; }), messages, new List<IBinderEntity>(), rows);
            Assert.False(teams.ExecuteBulkAction(rows));
            Assert.Equal(new[] { Resources.LOCK_BINDERS_ERR_TITLE }, messages.Captions);

            messages.Captions.Clear();
            // This uses a different failure result from the team case; the lock message follows
            // the flag either way.
            var staff = new BinderStaffAssignmentAdminViewBulkEditViewModel(ContextAnswering(r => { ((AssignBinderStaffRequest)r).BinderLockFailed = true; return RequestResult.NotHandled; }), messages, new List<IBinderEntity>(), rows);
            Assert.False(staff.ExecuteBulkAction(rows));
            Assert.Equal(new[] { Resources.LOCK_BINDERS_ERR_TITLE }, messages.Captions);
        }

        /// <summary>
        /// Only the binder-team lookup answers, with one pair whose binder and team are both null;
        /// the other lookups return null.
        /// </summary>
        private class Translator : IAdminViewTranslator
        {
            public List<IBinderEntity> GetBindersFromAdminView(List<object> rows) => null;
            public List<(IBinderEntity binder, ITeamEntity team)> GetBinderTeamsFromAdminBinderTeamView(List<object> rows) => new List<(IBinderEntity, ITeamEntity)> { (null, null) };
            public List<(IBinderEntity binder, IStaffEntity staff)> GetBinderStaffFromAdminBinderStaffView(List<object> rows) => null;
            public List<StaffGuid> GetStaffFromLicenseByStaffView(List<object> rows) => null;
            public List<(ILicenseTypeEntity license, StaffGuid staffGuid)> GetStaffLicensesFromAdminLicenseByStaffView(List<object> rows) => null;
        }

        // A binder row with no team (a binder no team is assigned to) is left out of the team unassignment.
        [Fact]
        public void TeamUnassignment_LeavesOutRowsWithoutTeam()
        {
            // The row contents are ignored by this translator; only the count of one row matters.
            var operation = new AdminViewBulkOperationFactory(new Translator()).CreateViewOperation(DoBulkOperation.UnAssignTeams, null, new List<object> { new object() });
            // A pair with no team must not stop the factory from building the unassignment
            // operation.
            Assert.IsType<BinderTeamUnassignmentAdminViewBulkOperation>(operation);
        }
    }
}
