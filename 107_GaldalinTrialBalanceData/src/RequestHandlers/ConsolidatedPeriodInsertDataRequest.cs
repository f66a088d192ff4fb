/*
 * Carries a single period data model as the payload of a consolidated period insert.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedPeriodInsertDataRequest
    {
        public PeriodDataModel Model { get; set; }
    }
}
