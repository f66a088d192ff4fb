// PeriodDate: the start and end dates of one binder period that UserColumn caches per prior-period number; its source
// is not in the tree. Either date stays null until UserColumn has read it from the binder.
namespace Galdalin.TrialBalance.Reports.UI
{
    public class PeriodDate
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
