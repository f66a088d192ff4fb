/*
 * A group link that keeps all of GroupTBLink's target storage and changes only the reported link
 * type, to GroupSubgroupNone.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class GroupSubgroupNoneTBLink : GroupTBLink
    {
        public GroupSubgroupNoneTBLink (IBinderEntity binder) : base(binder)
        {
        }

        public GroupSubgroupNoneTBLink(GroupSubgroupNoneTBLink copy) : base(copy)
        {
        }

        public override TBLinkType LinkType
        {
            get { return TBLinkType.GroupSubgroupNone; }
        }
    }
}
