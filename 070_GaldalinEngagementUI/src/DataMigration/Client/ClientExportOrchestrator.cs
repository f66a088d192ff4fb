/*
 * Shows the client export dialog modally, wiring a new presenter to its view and disposing the
 * view once the dialog closes.
 */
namespace Galdalin.Engagement.UI.DataMigration.Client
{
    public class ClientExportOrchestrator
    {
        public void Run()
        {
            using (var view = new ClientExportView())
            {
                // The lambda reads BL.Context.Instance each time the presenter calls it, not when
                // the presenter is built.
                var presenter = new ClientExportPresenter(view, () => BL.Context.Instance);
                view.AttachToPresenter(presenter);
                view.ShowDialog();
            }
        }
    }
}
