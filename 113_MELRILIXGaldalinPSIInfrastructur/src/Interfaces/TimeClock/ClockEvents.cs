using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    /// <summary>
    /// Holds only the delegate type that clock status events use.
    /// </summary>
    public class ClockEvents
    {
        /// <summary>
        /// Defines the delegate for the updated clock status event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClockEventHandler(object sender, ClockStatusDC e);
    }
}
