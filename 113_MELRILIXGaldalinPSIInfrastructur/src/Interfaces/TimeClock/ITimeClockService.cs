/*
 * Defines the clock operations. Each is addressed by a source and a target process ID, and each
 * returns a ClockStatusDC.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{

    public interface ITimeClockService
    {
        /// <summary>
        /// Start and Stop take the whole IClockBaseDC. Pause, Resume, Delete and GetClockStatus
        /// identify the clock only by its string clockID.
        /// </summary>
        ClockStatusDC StartClock(int sourceProcessID, int targetProcessID, IClockBaseDC clockDc);
        ClockStatusDC StopClock(int sourceProcessID, int targetProcessID, IClockBaseDC clockDc);
        ClockStatusDC PauseClock(int sourceProcessID, int targetProcessID, string clockID);
        ClockStatusDC ResumeClock(int sourceProcessID, int targetProcessID, string clockID);
        ClockStatusDC DeleteClock(int sourceProcessID, int targetProcessID, string clockID);
        ClockStatusDC GetClockStatus(int sourceProcessID, int targetProcessID, string clockID);
    }
}
