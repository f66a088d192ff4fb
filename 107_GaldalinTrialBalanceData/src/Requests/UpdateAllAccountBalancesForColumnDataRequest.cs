/*
 * Pairs a trial balance data model with a short column id and a decimal amount; the model is held
 * by reference and stays null unless set.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

namespace Galdalin.TrialBalance.Data.Requests
{
	public class UpdateAllAccountBalancesForColumnDataRequest
    {
        public TrialBalanceDataModel TrialBalance { get; set; }
        public short ColumnId { get; set; }
        public decimal Amount { get; set; }
    }
}
