/*
 * Pairs an engagement grouping info with an external one. Instances come only from the static
 * Create factory, because the constructor is private, and both properties are set once there.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class GroupingInfoMapping : IGroupingInfoMapping
    {
        private GroupingInfoMapping(IGroupingInfo engagementGroupingInfo, IGroupingInfo externalGroupingInfo)
        {
            this.EngagementGroupingInfo = engagementGroupingInfo;
            this.ExternalGroupingInfo = externalGroupingInfo;
        }

        public IGroupingInfo EngagementGroupingInfo { get;  private set; }
        public IGroupingInfo ExternalGroupingInfo { get; private set; }


        /// <summary>
        /// Both arguments are stored exactly as given, with no null check.
        /// </summary>
        internal static IGroupingInfoMapping Create(IGroupingInfo engagementGroupingInfo, IGroupingInfo externalGroupingInfo)
        {
            return new GroupingInfoMapping(engagementGroupingInfo, externalGroupingInfo);
        }
    }
}
