/*
 * Wraps one WorkPaperReferenceTextDataModel in a settable property for an update.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class WpRefUpdateDataRequest
    {
        public WorkPaperReferenceTextDataModel DataModel { get; set; }
    }
}
