/*
 * Opens the client migration review as a modal dialog. Run creates the view, attaches a new
 * presenter and shows it, and the using block disposes the view once ShowDialog returns.
 */
using DevExpress.XtraBars.Ribbon;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.UI.Common;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    public class ClientMigrateOrchestrator : IClientMigrateOrchestrator
    {
        public void Run() 
        {
            using (var view = new ClientMigrateReviewView()) 
            {
                var oPrsnter = new ClientMigrateReviewPresenter();
                view.AttachToPresenter(oPrsnter);
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the shared Context.Instance instead of creating a new context.
        /// </summary>
        internal static IContext GetContext()
        {
            return Context.Instance;
        }
    }
}
