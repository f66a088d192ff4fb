/*
 * Wraps a single settable TbviewDataModel as a request payload; nothing validates it.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedDefaultViewInsertDataRequest
    {
        public TbviewDataModel Tbview { get; set; }
    }
}
