using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;

namespace Galdalin.Engagement.BL.Features.Binder
{
    /// <summary>
    /// Validation rules for updating a Binder come only from the data annotation attributes on the
    /// properties. BinderIndex, Description and ChargeCode use Required with AllowEmptyStrings, so
    /// null is rejected but an empty string passes, within their limits of 10, 32 and 50
    /// characters. BinderName uses plain Required, which by default also rejects empty or
    /// whitespace-only text, and it may be 1 to 64 characters. DCDOverridden and
    /// RetentionOverridden are nullable bools marked Required, so a request that leaves either one
    /// null fails validation instead of defaulting to false. LeadPartner and CustomStatus carry no
    /// attributes and are not checked here. DateOfReport, ReportReleaseDate, DCD,
    /// RetentionPeriodEndDate and DCDRLastChangedDate are non-nullable, so an omitted value reaches
    /// validation as the DateTime default rather than null.
    /// </summary>
    public class UpdateBinderRequest
    { 
        /// <summary>
        /// The name of the Binder, which is also the name of the file folder created in a file room.
        /// </summary>
        [Required]
        [MinLength(1)]
        [MaxLength(64)]
        public string BinderName { get; set; }

        /// <summary>
        /// The Guid identifier for this Binder.
        /// </summary>
        [Required]
        public BinderGuid BinderId { get; set; }

        /// <summary>
        /// The Guid identifier of the associated FileRoom for this Binder.
        /// </summary>
        [Required]
        public FileRoomGuid FileRoomId { get; set; }

        /// <summary>
        /// Index for the folder, such as a CPA number, etc.
        /// </summary>
        [MaxLength(10)]
        [Required(AllowEmptyStrings = true)]
        public string BinderIndex { get; set; }

        /// <summary>
        /// Additional details for the folder, related to the Engagement Title, etc .
        /// </summary>
        [MaxLength(32)]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        /// <summary>
        /// The X-Ref key for this Binder to match it up with a Lead Sheet Code containing the same value across Trial Balances (i.e., Sync'ed across TBs in the Master Library).
        /// </summary>
        [RequiredValidBinderType]
        public short BinderType { get; set; }

        /// <summary>
        /// The Charge Code for the engagement in the event the firm desires to bill another organization for the work performed.
        /// </summary>
        [MaxLength(50)]
        [Required(AllowEmptyStrings = true)]
        public string ChargeCode { get; set; }

        /// <summary>
        /// The identifier for the partner on the engagement leading the work.
        /// </summary>
        public StaffGuid LeadPartner { get; set; }

        /// <summary>
        /// The fiscal year end date of the engagement.
        /// </summary>
        [RequiredValidDate]
        [RequiredValidYearEndDate]
        public DateTime? YearEndDate { get; set; }

        /// <summary>
        /// The type of PeriodSequence used for the Engagement, such as Statement or 10. 
        /// </summary>
        [Required]
        public PeriodSequence PeriodSequenceTypeId { get; set; }

        /// <summary>
        /// The accounting period for the Engagement.
        /// </summary>
        [RequiredValidPeriod]
        public int PeriodNumber { get; set; }

        /// <summary>
        /// The calendar date for the beginning of the Engagement stated period. 
        /// </summary>
        [RequiredValidDate]
        public DateTime? BeginningDate { get; set; }

        /// <summary>
        /// The calendar date for the ending of the Engagement stated period. 
        /// </summary>
        [RequiredValidDate]
        public DateTime? EndingDate { get; set; }

        /// <summary>
        /// The logged in user who is making the change.
        /// </summary>
        [Required]
        public StaffGuid LoggedInStaffGuid { get; set; }

        /// <summary>
        /// The date when the engagement will be due to the client.
        /// </summary>
        [RequiredValidDate]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// The date for when the report will be released to the customer.
        /// </summary>
        [RequiredValidDate]
        public DateTime DateOfReport { get; set; }

        /// <summary>
        /// The date the final report was released.
        /// </summary>
        [RequiredValidDate]
        public DateTime ReportReleaseDate { get; set; }

        /// <summary>
        /// The calculated Document Committal Date for sub-reports or for administration overrides.
        /// </summary>
        [RequiredValidDate]
        public DateTime DCD { get; set; }

        /// <summary>
        /// If the value of DCD is overridden.
        /// </summary>
        [Required]
        public bool? DCDOverridden { get; set; }

        /// <summary>
        /// The calculated Retention date for sub-reports or for administration overrides.
        /// </summary>
        [RequiredValidDate]
        public DateTime RetentionPeriodEndDate { get; set; }

        /// <summary>
        /// If the Retention date if overridden. 
        /// </summary>
        [Required]
        public bool? RetentionOverridden { get; set; }

        /// <summary>
        /// This is a value that tells us the date that the DCD/Retention value was last computed.
        /// </summary>
        [RequiredValidDate]
        public DateTime DCDRLastChangedDate { get; set; }

        /// <summary>
        /// Gets or sets the Status that the Binder is set to.
        /// </summary>
        public short CustomStatus { get; set; }
    }
}
