/*
 * Input contract that carries string-typed client, project, task, work code, description and
 * return identifiers alongside the clock id.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock
{
    public class FoundationClockDC : Interfaces.TimeClock.IClockFoundationInDC
    {
        public String clientId { get; set; }
        public String projectId { get; set; }
        public String Task { get; set; }
        public String WorkCode { get; set; }
        public String Desc { get; set; }
        public String ReturnId { get; set; }

        #region IClockBaseDC Members

        public string ClockId { get; set; }

        #endregion
    }
}
