/*
 * A trial-balance link of kind Account whose Target is stored inside a TBLinkTarget object, so
 * reading or writing Target goes through the AccountIndex object.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class AccountTBLink : TBLink
    {
        /// <summary>
        /// Field initializers run before the base constructor, so this object already exists when
        /// the base copy constructor assigns Target.
        /// </summary>
        readonly TBLinkTarget _accountIndex = new TBLinkTarget();

        public AccountTBLink(IBinderEntity binder)
            : base(binder)
        {
        }

        public AccountTBLink(AccountTBLink copy)
            : base(copy)
        {
        }

        public TBLinkTarget AccountIndex => _accountIndex;

        public override string Target
        {
            get { return _accountIndex.Target; }
            set { _accountIndex.Target = value; }
        }

        public override TBLinkType LinkType => TBLinkType.Account;
    }
}
