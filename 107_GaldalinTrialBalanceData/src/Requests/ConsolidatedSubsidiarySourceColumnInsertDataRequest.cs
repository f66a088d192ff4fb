/*
 * Wraps a single settable ColumnDataModel as a request payload, without validation.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiarySourceColumnInsertDataRequest
    {
        public ColumnDataModel Model { get; set; }
    }
}
