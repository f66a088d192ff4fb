/*
 * A trial-balance link of kind AccountType whose Target and the public AccountTypeAbbreviation
 * field are the same string; the copy constructor carries it over because the base class assigns
 * Target.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class AccountTypeTBLink : TBLink
    {
        public string AccountTypeAbbreviation;

        public override string Target
        {
            get { return AccountTypeAbbreviation; }
            set { AccountTypeAbbreviation = value; }
        }
        public override TBLinkType LinkType => TBLinkType.AccountType;

        public AccountTypeTBLink(IBinderEntity binder)
            : base(binder)
        {
        }

        public AccountTypeTBLink(AccountTypeTBLink copy)
            : base(copy)
        {
        }
    }
}
