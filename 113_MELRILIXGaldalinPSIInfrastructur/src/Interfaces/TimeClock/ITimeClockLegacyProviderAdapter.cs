/*
 * Extends ITimeClockService, so an implementation must answer both the typed ClockStatusDC calls
 * and these string- and int-based calls.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface ITimeClockLegacyProviderAdapter : ITimeClockService
    {
        int getClockId();
        void addExpenseTransaction(string clientId, string transactionAmount, string returnId, string empId, string projectId, string task, string workCode, string desc);
        void setCallbackHandle(int callbackHandle);
        void setTimeClockInvoiceProvider(int providerId);
        void launchInquiryWithTaxClientId(string clientId);
        /// <summary>
        /// value is passed by ref, so the implementation can replace the caller's string.
        /// </summary>
        void setProviderYear(ref string value);
        string getProperties(string propsRequested);
    }
}
