// The exception StatisticsUpdator throws with the failures of a statistics update joined into its message; its
// source is not in the tree.
using System;

namespace BinMaintenanceMgr.Statistics
{
    internal class StatisticssUpdateException : Exception
    {
        public StatisticssUpdateException(string message) : base(message)
        {
        }
    }
}
