/*
 * Wraps one WorkPaperReferenceTextDataModel in a settable property for an add.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class WpRefAddDataRequest
    {
        public WorkPaperReferenceTextDataModel DataModel { get; set; }
    }
}
