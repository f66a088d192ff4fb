/*
 * Wraps a single settable PriorPeriodDataModel as a request payload; Model may stay null.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedPriorPeriodInsertDataRequest
    {
        public PriorPeriodDataModel Model { get; set; }
    }
}
