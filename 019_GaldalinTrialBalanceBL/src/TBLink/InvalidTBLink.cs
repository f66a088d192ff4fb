/*
 * A link of type Invalid that keeps its target as an uninterpreted string, returning exactly what
 * was last set, including null.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class InvalidTBLink : TBLink
    {
        private string _index;

        public InvalidTBLink(IBinderEntity binder) : base(binder)
        {
        }

        public InvalidTBLink(InvalidTBLink copy) : base(copy)
        {
        }

        public override string Target
        {
            get { return _index; }
            set { _index = value; }
        }

        public override TBLinkType LinkType
        {
            get { return TBLinkType.Invalid; }
        }
    }
}
