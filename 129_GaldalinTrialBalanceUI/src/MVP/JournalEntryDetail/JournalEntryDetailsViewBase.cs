/*
 * Declares a non-generic form view base fixed to JournalEntryDetailsPresenter. It adds no members
 * beyond GenericBaseFormView.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
    public class JournalEntryDetailsViewBase : GenericBaseFormView<JournalEntryDetailsPresenter>
    {

    }
}
