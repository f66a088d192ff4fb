/*
 * Runs the admin view as a modal dialog. The constructor stores the logged-in staff guid in
 * LoggedInUserInfo. Run then opens the business context and builds a presenter from the view and
 * the report definitions returned by XmlReportDefinition.GetReportDefinitions. It wires the
 * presenter to the view, refreshes, and shows the dialog.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.Reports;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.AdminView
{
    public class AdminViewOrchestrator
    {
        public AdminViewOrchestrator(StaffGuid loggedInUserStaffGuid)
        {
            LoggedInUserInfo.LoggedInUserStaffGuid = loggedInUserStaffGuid;
        }

        public void Run()
        {
            using (IContext context = BL.Context.Instance)
            {
                // The view is disposed before the context, and only after ShowDialog returns when
                // the user closes the dialog.
                using (AdminViewView view = new AdminViewView())
                {
                    IAdminViewPresenter presenter = BuildPresenter(view);
                    view.AttachToPresenter(presenter);
                    // The presenter refreshes before ShowDialog so the dialog already holds data
                    // when it first appears.
                    presenter.RefreshView();
                    view.ShowDialog();
                }
            }
        }

        private IAdminViewPresenter BuildPresenter(AdminViewView view)
        {
            List<IReportDefinition> reportDefinitions = XmlReportDefinition.GetReportDefinitions();
            return new AdminViewPresenter(view, reportDefinitions);
        }
    }
}
