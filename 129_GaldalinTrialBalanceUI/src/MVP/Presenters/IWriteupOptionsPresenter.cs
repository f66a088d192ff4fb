/*
 * Declares the writeup options presenter. The OK, today and calendar-date handlers return a
 * MessageId, and the other date-choice handlers return nothing.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public interface IWriteupOptionsPresenter
    {
        void RefreshView();
        MessageId HandleOk();
        void HandleDateCheckedSpecific();
        MessageId HandleDateCheckedToday();
        void HandleDateCheckedPrevious();
        MessageId HandleCalendarDate(System.DateTime start, bool b);
    }
}
