using Galdalin.TrialBalance.BL.Entities;
using Galdalin.CommonLibrary.Extensions;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class SubgroupTBLink : TBLink
    {
        #region Fields
        private readonly TBLinkTarget _groupIndex = new TBLinkTarget();
        private readonly TBLinkTarget _subgroupIndex = new TBLinkTarget();
        #endregion

        #region Constructors
        public SubgroupTBLink(IBinderEntity binder)
            : base(binder)
        {
        }

        /// <summary>
        /// The base copy constructor sets Target, which fills this instance's own new GroupIndex
        /// and SubgroupIndex.
        /// </summary>
        public SubgroupTBLink(SubgroupTBLink copy)
            : base(copy)
        {
        }
        #endregion

        #region Properties
        public TBLinkTarget GroupIndex => _groupIndex;
        public TBLinkTarget SubgroupIndex => _subgroupIndex;
        #endregion

        #region ITBLink Members
        /// <summary>
        /// Gets or sets the group and subgroup indexes. Format: 'gidx|sgidx' where
        /// gidx  - group indexes.
        /// sgidx - subgroup indexes.
        /// Index format: index:index (if more than 1).
        /// </summary>
        public override string Target
        {
            get
            {
                // A range is written when either index is a range, e.g. group 2 to 3 and subgroup
                // 5 to 7 give "2|5:3|7"; otherwise "2|5".
                return (GroupIndex.IsMultipleTargets || SubgroupIndex.IsMultipleTargets)
                    ? string.Format("{0}|{1}:{2}|{3}", GroupIndex.Start, SubgroupIndex.Start, GroupIndex.End, SubgroupIndex.End)
                    : string.Format("{0}|{1}", GroupIndex.Target, SubgroupIndex.Target);
            }
            set
            {
                var t = new TBLinkTarget { Target = value };

                // The range text is split into the group and subgroup parts at '|', so "2|5" gives
                // group 2 and subgroup 5.
                var indexes = t.Start.Split('|');
                // GetElementSafely lets a text with no '|' part still set the group without
                // failing on the missing subgroup.
                GroupIndex.Start = indexes.GetElementSafely(0);
                SubgroupIndex.Start = indexes.GetElementSafely(1);

                // End parts are only assigned for a range; a single target leaves the existing End
                // values as they are.
                if (t.IsMultipleTargets)
                {
                    indexes = t.End.Split('|');
                    GroupIndex.End = indexes.GetElementSafely(0);
                    SubgroupIndex.End = indexes.GetElementSafely(1);
                }
            }
        }

        /// <summary>
        /// Gets the type of this link.
        /// </summary>
        public override TBLinkType LinkType => TBLinkType.Subgroup;
        #endregion
    }
}
