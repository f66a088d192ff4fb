/*
 * Implements IClientMigrateReviewPresenter with an empty body, adding no members or state.
 */
using Galdalin.Engagement.BL.DataMigration.Client;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    public class ClientMigrateReviewPresenter : IClientMigrateReviewPresenter
    {
    }
}
