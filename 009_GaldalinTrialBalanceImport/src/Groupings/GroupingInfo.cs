/*
 * Holds a grouping's identity and display name, set once through the Create factory since the
 * constructor is private, and derives engagement and external tag strings from the identity.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class GroupingInfo : IGroupingInfo
    {
        private GroupingInfo(IGroupingIdentity identity, string name)
        {
            Identity = identity;
            Name = name;
        }
        
        public IGroupingIdentity Identity { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// Tags are formatted from Identity on every read rather than stored.
        /// </summary>
        public string EngagementGroupingTag
        {
            get
            {
                return GroupingTag.FormatEngagementGroupingTag(Identity);
            }
        }

        public string ExternalGroupingTag
        {
            get
            {
                return GroupingTag.FormatExternalGroupingTag(Identity);
            }
        }

        internal static IGroupingInfo Create(IGroupingIdentity groupingIdentity, string groupingDescription)
        {
            return new GroupingInfo(groupingIdentity, groupingDescription);
        }
    }
}
