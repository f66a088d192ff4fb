/*
 * Declares a minimal clock contract holding only the clock id, with the two consumer clock
 * contracts registered as known types for data-contract serialization.
 */
using System.Runtime.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.TimeClock
{
    #region Clock Data Contracts
    [KnownType(typeof(Consumer.TimeClock.NextGenClockDC))]
    [KnownType(typeof(Consumer.TimeClock.FoundationClockDC))]
    public class ClockBaseDC : Interfaces.TimeClock.IClockBaseDC
    {
        public string ClockId { get; set; }
    }
    #endregion
}
