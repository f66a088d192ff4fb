/*
 * Exposes an account's data model to business code, read-only except for the number and
 * description, which Handle overwrites. Fund and DefaultM3Type are worked out again on every read
 * by searching the trial balance passed in with the model, so their results follow whatever that
 * trial balance holds at the time.
 */
using System.Linq;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class AccountEntity : IAccountEntity
    {
        private readonly AccountDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;

        public AccountEntity(ITrialBalanceEntity trialBalance, AccountDataModel dataModel)
        {
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }

        public int AccountIntId
        {
            get { return _dataModel.AccountIntId; }
        }
        public string AccountCharNo
        {
            get { return _dataModel.AccountCharNo; }
        }
        public string Description
        {
            get { return _dataModel.Description; }
        }

        public string IsRoundingAccount
        {
            get { return _dataModel.IsRoundingAccount; }
        }

        public string AllowDeleteFlg
        {
            get { return _dataModel.AllowDeleteFlg; }
        }

        public string CurrentSymbol
        {
            get { return _dataModel.CurrencySymbol; }
        }

        public string FlipDisplayFlg
        {
            get { return _dataModel.FlipDisplayFlg; }
        }

        public string SignFlg
        {
            get { return _dataModel.SignFlg; }
        }

        public string InactiveFlg
        {
            get { return _dataModel.InactiveFlg; }
        }

        public string IsRetainedEarningAccountFlg
        {
            get { return _dataModel.IsRetainedEarningAccountFlg; }
        }

        public IFundEntity Fund
        {
            // Returns null when no fund has this account's FundIntId, and if several match, the
            // first in Funds order is used.
            get { return _trialBalance.Funds.FirstOrDefault(f => f.FundIntId == _dataModel.FundIntId); }
        }

        public M3Type DefaultM3Type
        {
            get
            {
                // Only the first grouping list with M3Status 1 and VendorTypeId 2 is searched, and
                // any other list that matches is ignored.
                var groupingList =
                    _trialBalance.GroupingLists.FirstOrDefault(
                        gl => gl.M3Status == 1 && gl.VendorTypeId == 2);

                if (groupingList == null)
                    return M3Type.NotApplicable;

                // An account belongs to a group if it is mapped directly to it or to any of its
                // subgroups, and the first such group in Groups order supplies the tax line.
                var group =
                    groupingList.Groups.FirstOrDefault(
                        g =>
                            g.MappedAccounts.Any(a => a.AccountIntId == AccountIntId) ||
                            g.Subgroups.SelectMany(sg => sg.MappedAccounts).Any(a => a.AccountIntId == AccountIntId));

                // An unmapped account and a group without a tax line both give NotApplicable
                // instead of throwing.
                if (@group == null || @group.TaxLine == null)
                    return M3Type.NotApplicable;

                return @group.TaxLine.DefaultM3Type;
            }
        }

        public void Handle(AccountUpdateRequest request)
        {
            // Request values are stored as given, and all other fields of the model stay
            // unchanged.
            _dataModel.AccountCharNo = request.Number;
            _dataModel.Description = request.Description;
        }
    }
}
