// TrialBalanceTypeID and FundLevel: the trial balance types LocalAdminDAL lists and the fund levels ReportsDAL reads
// fund indexes at; declared nowhere in the tree. Values from the callers: "Balance, Fund(ChangeinNetAsset), RevExp
// and Income statement, trialBalance types = (0,3,1,2)"; fund level 1 is a fund type, 2 a subtype, 3 a fund.
namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public enum TrialBalanceTypeID
    {
        Balance = 0,
        RevExp = 1,
        IncomeStatement = 2,
        Fund = 3
    }

    public enum FundLevel
    {
        None = 0,
        FundType = 1,
        FundSubType = 2,
        Fund = 3
    }
}
