/*
 * Plain data holder that pairs, for one tax type, an engagement grouping identity with an external
 * grouping identity, along with a description.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Data.DataModels.AoConvert
{
    public class TaxGroupingConversionDataModel
    {
        public TaxType TaxType { get; set; }
        public IGroupingIdentity EngagementGrouping { get; set; }
        public IGroupingIdentity ExternalGrouping { get; set; }
        public string Description { get; set; }
    }
}
