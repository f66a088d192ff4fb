/*
 * Carries a document data model and an optional workpaper history transaction type for a
 * properties update.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.Data.Commands
{
    public class UpdateWorkpaperPropertiesDataRequest
    {
        public DocDataModel DataModel;
        public int? WorkpaperHistoryTransactionType;
    }
}
