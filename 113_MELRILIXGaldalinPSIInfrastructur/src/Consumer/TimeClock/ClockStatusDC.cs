/*
 * Event payload that pairs a clock id with its ClockStatus, so it can be raised as EventArgs and
 * also passed as a clock contract.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock
{
    public class ClockStatusDC : EventArgs, Interfaces.TimeClock.IClockBaseDC
    {
        public ClockStatus ClockStatus { get; set; }

        #region IClockBaseDC Members

        public string ClockId { get; set; }

        #endregion
    }

}
