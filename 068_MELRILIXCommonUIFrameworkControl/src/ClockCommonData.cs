using System;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Object for common data needed by clock functionality.
    /// </summary>
    public class ClockCommonData : EventArgs
    {
        /// <summary>
        /// Id of client.
        /// </summary>
        public Guid ClientId { get; set; }
        /// <summary>
        /// Id of project.
        /// </summary>
        public Guid ProjectId { get; set; }
        /// <summary>
        /// Id of workstep.
        /// </summary>
        public Guid WorkstepId { get; set; }
        /// <summary>
        /// Id of service code.
        /// </summary>
        public Guid ServiceCodeId { get; set; }
        /// <summary>
        /// Working location.
        /// </summary>
        public Guid WorkLocation { get; set; }
        /// <summary>
        /// Id of Current Entity.
        /// </summary>
        public Guid EntityId { get; set; }
        /// <summary>
        /// Entity Code.
        /// </summary>
        public int EntityCode { get; set; }
        /// <summary>
        /// Internal Notes.
        /// </summary>
        public string InternalNotes { get; set; }
        /// <summary>
        /// Invoice Notes.
        /// </summary>
        public string InvoiceNotes { get; set; }
        /// <summary>
        /// Rate.
        /// </summary>
        public System.Nullable<decimal> Rate { get; set; }
        /// <summary>
        /// Hours.
        /// </summary>
        public System.Nullable<decimal> Hours { get; set; }
        /// <summary>
        /// Amount.
        /// </summary>
        public System.Nullable<decimal> Amount { get; set; }
        /// <summary>
        /// Transaction Date.
        /// </summary>
        public System.Nullable<System.DateTime> TransactionDate { get; set; }
    }
}
