/*
 * A link that stores its target string inside a TBLinkTarget owned by each instance, with Target
 * reading and writing straight through to it.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class GroupTBLink : TBLink
    {
        /// <summary>
        /// Created once per instance and never replaced, so a reference taken from GroupIndex keeps
        /// tracking every later Target change.
        /// </summary>
        private readonly TBLinkTarget _groupIndex = new TBLinkTarget();

        public GroupTBLink(IBinderEntity binder) : base(binder)
        {
        }

        /// <summary>
        /// The base copy constructor sets Target, which fills this instance's own new GroupIndex.
        /// </summary>
        public GroupTBLink(GroupTBLink copy) : base(copy)
        {
        }

        public TBLinkTarget GroupIndex
        {
            get { return _groupIndex; }
        }

        public override string Target
        {
            get { return _groupIndex.Target; }
            set { _groupIndex.Target = value; }
        }

        public override TBLinkType LinkType
        {
            get { return TBLinkType.Group; }
        }
    }
}
