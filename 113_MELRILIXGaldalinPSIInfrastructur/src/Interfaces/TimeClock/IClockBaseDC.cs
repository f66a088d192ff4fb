/*
 * Base time clock data contract holding only a string clock ID.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface IClockBaseDC
    {
        string ClockId { get; set; }
    }
}
