/*
 * Declares a read-only view of one trial-balance account: integer id, character number,
 * description, a set of flags held as strings, current symbol, fund and default M3Type. There are
 * no setters, so changes go through Handle with an AccountUpdateRequest.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IAccountEntity
    {
        int AccountIntId { get; }
        string AccountCharNo { get; }
        string Description { get; }
        string IsRoundingAccount { get; }
        string AllowDeleteFlg { get; }
        string CurrentSymbol { get; }
        string FlipDisplayFlg { get; }
        string SignFlg { get; }
        string InactiveFlg { get; }
        string IsRetainedEarningAccountFlg { get; }
        IFundEntity Fund { get; }
        M3Type DefaultM3Type { get; }
        void Handle(AccountUpdateRequest request);
    }
}
