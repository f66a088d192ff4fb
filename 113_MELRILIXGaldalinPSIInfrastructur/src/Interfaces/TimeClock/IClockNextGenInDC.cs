/*
 * Defines the input for starting a clock: Guid IDs, notes, amounts, a date and a start mode. It
 * extends IClockBaseDC, so it can be passed wherever that base is taken, as in IPSIClockControl
 * and ITimeClockService.
 */
using System;

using MELRILIX.Galdalin.PSI.Infrastructure;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface IClockNextGenInDC : IClockBaseDC
    {
            Guid ClientId { get; set; }
            Guid ProjectId { get; set; }
            Guid WorkstepId { get; set; }
            Guid ServiceCodeId { get; set; }
            Guid WorkLocation { get; set; }
            Guid EntityId { get; set; }
            int EntityCode { get; set; }
            string InternalNotes { get; set; }
            string InvoiceNotes { get; set; }
            /// <summary>
            /// Rate, Hours, Amount and TransactionDate are nullable and can hold null. The Guid and
            /// int members cannot, and default to Guid.Empty and 0.
            /// </summary>
            decimal? Rate { get; set; }
            decimal? Hours { get; set; }
            decimal? Amount { get; set; }
            DateTime? TransactionDate { get; set; }
            PromptOnStart SilentStart { get; set; }

    }
}
