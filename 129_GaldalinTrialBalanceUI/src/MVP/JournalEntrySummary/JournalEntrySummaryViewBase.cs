/*
 * Concrete form base that fixes GenericBaseFormView to JournalEntrySummaryPresenter for the
 * summary view.
 */
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary
{
    public class JournalEntrySummaryViewBase : GenericBaseFormView<JournalEntrySummaryPresenter>
    {
        public JournalEntrySummaryViewBase()
        {
            {
                
            }
        }
    }
}
