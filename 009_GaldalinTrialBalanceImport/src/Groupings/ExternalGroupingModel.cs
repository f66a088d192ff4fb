/*
 * Plain data holder for one external grouping entry: group index, subgroup index and description.
 */
using PostSharp.Serialization;

namespace Galdalin.TrialBalance.Import.Groupings
{

  public class ExternalGroupingModel
    {
        public string GroupIndex { get; set; }
        public string SubgroupIndex { get; set; }
        public string Description { get; set; }
    }
}
