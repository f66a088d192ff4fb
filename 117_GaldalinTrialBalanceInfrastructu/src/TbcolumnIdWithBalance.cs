/*
 * Create fills both values through private setters, so callers cannot change them afterwards; a
 * plain new leaves the id null and the balance 0.
 */
using System.Diagnostics;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class TbcolumnIdWithBalance
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TbcolumnId _tbcolumnId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double _balance;

        public static TbcolumnIdWithBalance Create(TbcolumnId tbcolumnId, double balance)
        {
            return new TbcolumnIdWithBalance {TbcolumnId = tbcolumnId, Balance = balance};
        }

        public TbcolumnId TbcolumnId
        {
             get { return _tbcolumnId;}
             private set { _tbcolumnId = value; }
        }

        public double Balance
        {
             get { return _balance;}
             private set { _balance = value; }
        }
    }
}
