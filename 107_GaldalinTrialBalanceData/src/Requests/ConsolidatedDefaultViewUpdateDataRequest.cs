/*
 * Holds one settable TbviewDataModel, the same shape as the default view insert request.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedDefaultViewUpdateDataRequest
    {
        public TbviewDataModel Tbview { get; set; }
    }
}
