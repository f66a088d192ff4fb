/*
 * Wraps one settable ViewColumnDataModel as a request payload, without validation.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedViewColumnInsertDataRequest
    {
        public ViewColumnDataModel Model { get; set; }
    }
}
