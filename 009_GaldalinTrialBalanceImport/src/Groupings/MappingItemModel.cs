/*
 * Internal pair linking an external tag to its matching engagement tag.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
     class MappingItemModel
     {
        internal string ExternalTag { get; set; }
        internal string EngagementTag { get; set; }
    }
}
