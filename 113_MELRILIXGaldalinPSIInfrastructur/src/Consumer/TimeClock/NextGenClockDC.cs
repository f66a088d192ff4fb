/*
 * Input contract for a clock that identifies the client, project, workstep, service code, location
 * and entity by GUID. It also carries optional notes and amounts supplied when time is stopped,
 * plus a SilentStart setting.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock
{
    public class NextGenClockDC : Interfaces.TimeClock.IClockNextGenInDC
    {
        #region IClockBaseDC Members

        public string ClockId { get; set; }

        #endregion

        #region IClockNextGenStartDC Members

        public Guid ClientId { get; set; }
        public Guid ProjectId { get; set; }
        public Guid WorkstepId { get; set; }
        public Guid ServiceCodeId { get; set; }
        public Guid WorkLocation { get; set; }
        public Guid EntityId { get; set; }
        public Int32 EntityCode { get; set; }

        #endregion

        #region Optional Stop Time Parameters

        public string InternalNotes { get; set; }
        public string InvoiceNotes { get; set; }
        /// <summary>
        /// These are nullable so a caller can leave rate, hours, amount and date unset, which stays
        /// distinct from a supplied zero.
        /// </summary>
        public Nullable<decimal> Rate { get; set; }
        public Nullable<decimal> Hours { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<DateTime> TransactionDate { get; set; }

        #endregion

        public PromptOnStart SilentStart { get; set; }

    }
}
