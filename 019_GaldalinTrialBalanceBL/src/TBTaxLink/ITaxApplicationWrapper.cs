/*
 * Wraps a tax application behind plain object handles: a caller gets the application, then a
 * return by id and year, and passes that return to the other calls.
 */
namespace Galdalin.TrialBalance.BL.TBTaxLink
{
    public interface ITaxApplicationWrapper
    {
        bool IsTaxApplicationRunning();

        object GetTaxApplication();

        object GetTaxReturn(object taxApplication, string taxReturnId, int taxYear);

        bool HighlightInterViewField(object taxReturn, string taxLine);

        void ProcessSmallVirtualCompFile(object taxReturn, int lineCount, string compData);
    }
}
