/*
 * Request to insert one amount for one account in one column of the given trial balance model.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class InsertAccountBalanceDataRequest
    {
        public TrialBalanceDataModel TrialBalance { get; set; }
        public short ColumnId { get; set; }
        public int AccountId { get; set; }
        public decimal Amount { get; set; }
    }
}
