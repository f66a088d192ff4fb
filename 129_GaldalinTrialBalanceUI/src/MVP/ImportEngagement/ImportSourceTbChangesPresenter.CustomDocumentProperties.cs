using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    // The one field the presenter's constructor sets and its private fields region does not declare: the workbook
    // properties it reads each source trial balance's link from.
    public partial class ImportSourceTbChangesPresenter
    {
        private readonly ICustomDocumentProperties _customDocumentProperties;
    }
}
