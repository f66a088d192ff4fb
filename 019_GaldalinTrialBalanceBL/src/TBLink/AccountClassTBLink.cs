/*
 * A trial-balance link that targets an account class: Target reads and writes the public
 * AccountClassAbbreviation field, LinkType reports AccountClass, and both constructors pass
 * straight to the base class.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class AccountClassTBLink : TBLink
    {
        public AccountClassTBLink(IBinderEntity binder) : base(binder) { }

        public AccountClassTBLink(AccountClassTBLink copy) : base(copy) { }

        public override string Target
        {
            get => AccountClassAbbreviation;
            set => AccountClassAbbreviation = value;
        }

        public override TBLinkType LinkType => TBLinkType.AccountClass;

        public string AccountClassAbbreviation;
    }
}
