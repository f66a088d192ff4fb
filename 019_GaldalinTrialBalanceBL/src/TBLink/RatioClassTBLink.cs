/*
 * A link whose target is a ratio class abbreviation; Target and the public RatioClassAbbreviation
 * field share one storage, so setting either changes both.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class RatioClassTBLink : TBLink
    {
        public string RatioClassAbbreviation;

        public RatioClassTBLink(IBinderEntity binder) : base(binder)
        {
        }

        public RatioClassTBLink(RatioClassTBLink copy) : base(copy)
        {
        }

        public override string Target
        {
            get { return RatioClassAbbreviation; }
            set { RatioClassAbbreviation = value; }
        }

        public override TBLinkType LinkType
        {
            get { return TBLinkType.RatioClass; }
        }
    }
}
