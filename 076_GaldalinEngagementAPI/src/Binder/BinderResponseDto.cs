/*
 * Carries one binder's data out of the API as settable properties: identifiers as typed guid
 * wrappers, period and lifecycle dates, finalize and archive markers, status, and a short text
 * form for display.
 */
namespace Galdalin.Engagement.API.Binder
{
    using System;
    using Galdalin.Engagement.BL.Entities.Enums;
    using Galdalin.Engagement.Infrastructure.Guids;

    public class BinderResponseDto
    {
        public BinderGuid BinderGuid { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public ClientGuid ClientGuid { get; set; }
        public string BinderId { get; set; }
        public string BinderName { get; set; }
        public string Description { get; set; }
        public short BinderTypeId { get; set; }
        public StaffGuid LeadPartner { get; set; }
        public PeriodSequence Sequence { get; set; }
        public int PeriodNumber { get; set; }
        /// <summary>
        /// These dates are nullable, so a date that was never set travels as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? CpbDate { get; set; }
        public DateTime? CpeDate { get; set; }
        public DateTime? CyeDate { get; set; }
        public StaffGuid CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? LastChangedDate { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ReportReleaseDate { get; set; }
        public DateTime? DateOfReport { get; set; }
        public DateTime? DocumentCompletionDate { get; set; }
        public DateTime? RetentionPeriodEndDate { get; set; }
        /// <summary>
        /// The flag and the FinalizedBy and FinalizedDate fields are set separately, and nothing
        /// here keeps them in step.
        /// </summary>
        public bool Finalized { get; set; }
        public StaffGuid FinalizedBy { get; set; }
        public DateTime? FinalizedDate { get; set; }
        /// <summary>
        /// Archived and its who, when and where fields are likewise independent of each other.
        /// </summary>
        public bool Archived { get; set; }
        public StaffGuid ArchivedBy { get; set; }
        public DateTime? ArchivedDate { get; set; }
        public string ArchivedServer { get; set; }
        public string ArchivedFileName { get; set; }
        public BinderStatus Status { get; set; }
        public string ChargeCode { get; set; }
        public DateTime? LastSyncDate { get; set; }
        public string WorkpaperPath { get; set; }

        public override string ToString()
        {
            // Trim drops the joining space when one part is empty or null, so a null BinderId with
            // BinderName "Tax" gives "Tax", not " Tax".
            return $"{this.BinderId} {this.BinderName}".Trim();
        }
    }
}
