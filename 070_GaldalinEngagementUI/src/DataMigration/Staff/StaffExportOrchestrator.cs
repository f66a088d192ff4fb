/*
 * Opens the staff export dialog modally, with a presenter wired to it, and disposes the dialog
 * once it closes.
 */
using Galdalin.Engagement.BL;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
    public class StaffExportOrchestrator
    {
        public void Run()
        {
            // Each call of the local factory returns the shared Context.Instance.
            IContext ContextFactory() => Context.Instance;

            using (var exportView = new StaffExportView())
            {
                var exportPresenter = BuildPresenter(exportView, ContextFactory);
                // The presenter is attached before ShowDialog because ShowDialog blocks until the
                // dialog closes.
                exportView.AttachToPresenter(exportPresenter);
                exportView.ShowDialog();
            }
        }

        private IStaffExportPresenter BuildPresenter(IStaffExportView view, System.Func<IContext> contextFactory)
        {
            return new StaffExportPresenter(view, contextFactory);
        }
    }
}
