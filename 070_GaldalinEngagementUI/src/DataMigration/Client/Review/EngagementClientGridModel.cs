/*
 * Declares an empty grid model class with only a parameterless constructor and no state.
 */
using Galdalin.Engagement.Infrastructure.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    public class EngagementClientGridModel
    {
        public EngagementClientGridModel()
        {
            
        }
    }
}
