/*
 * Carries account balances to insert or update in bulk for one trial balance, which is identified
 * by both a long id and a GUID and scoped by file room, binder and workpaper, along with a column,
 * prior period and table name.
 */
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Requests.Balances
{
    public class BalanceBulkInsertUpdateDataRequest
    {
        public long TrialBalanceIntId { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public bool Append { get; set; }
        public short ColumnId { get; set; }
        public short PriorPeriodNumber { get; set; }
        public string TableName { get; set; }
        public List<AcctBalance> AcctBalances { get; set; }

        /// <summary>
        /// Each entry names its account by both an int id and a char id and pairs it with a decimal
        /// balance.
        /// </summary>
        public class AcctBalance
        {
            public int AccountIntId { get; set; }
            public string AccountCharId { get; set; }
            public decimal Balance { get; set; }
        }
    }
}
