/*
 * Handles legacy clock messages in string form. It is given a GenericPrincipal and a root
 * WorkItem, checks session GUID strings, and returns strings from ChangeClock and
 * GetTimeClockStatus.
 */
using Microsoft.Practices.CompositeUI;
using System.Security.Principal;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface ITimeClockLegacyConsumerMsgHandler
    {
        void Init(GenericPrincipal principal);
        void SetRootWorkItem(WorkItem rootWorkItem);
        bool ValidateSessionGuid(string SessionGuid);

        /// <summary>
        /// The clock status arrives as an int and the clock data as a string.
        /// </summary>
        string ChangeClock(int sourceProcessorId, int targetProcessorId, string SessionGuid, int ClockStatus, string LegacyClockDC);
        string GetTimeClockStatus(int sourceProcessorId, int targetProcessorId, string SessionGuid, string ClockID);
    }
}
