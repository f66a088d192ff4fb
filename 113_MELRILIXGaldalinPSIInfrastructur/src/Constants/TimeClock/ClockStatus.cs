using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock
{
    /// <summary>
    /// Time Clock Status Enum
    /// </summary>
    public enum ClockStatus
    {
        /// <summary>
        /// Clock started.
        /// </summary>
        Start = 1,
        /// <summary>
        /// Clock paused.
        /// </summary>
        Pause = 2,
        /// <summary>
        /// Clock resumed.
        /// </summary>
        Resume = 3,
        /// <summary>
        /// Clock stopped.
        /// </summary>
        Stop = 4
    }
}
