/*
 * Holds one ViewColumnDataModel, the same shape as the view column insert request.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedViewColumnUpdateDataRequest
    {
        public ViewColumnDataModel Model { get; set; }
    }
}
