/*
 * Wraps one WorkPaperReferenceTextDataModel in a settable property for a delete.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
     public class WpRefDeleteDataRequest
    {
        public WorkPaperReferenceTextDataModel DataModel { get; set; }
    }
}
