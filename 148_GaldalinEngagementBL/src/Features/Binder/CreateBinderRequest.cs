using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;
using Galdalin.Engagement.Infrastructure.Guids;


namespace Galdalin.Engagement.BL.Features.Binder
{
    /// <summary>
    /// DataAnnotations rules for a new binder. The string fields marked AllowEmptyStrings reject
    /// null but accept an empty string, so callers must send "" rather than omit them.
    /// </summary>
    public class CreateBinderRequest
    {
        /// <summary>
        /// Gets or sets the name of the binder.
        /// </summary>
        [MaxLength(64)]
        [Required]
        [MinLength(1)]
        public string BinderName { get; set; }

        [Required]
        public BinderGuid BinderId { get; set; }

        [Required]
        public FileRoomGuid FileRoomId { get; set; }

        /// <summary>
        /// Gets or sets the index of the binder.
        /// </summary>
        [MaxLength(10)]
        [Required(AllowEmptyStrings = true)]
        public string BinderIndex { get; set; }

        /// <summary>
        /// Gets or sets the description of the binder.
        /// </summary>
        [MaxLength(32)]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the BinderType.
        /// </summary>
        [RequiredValidBinderType]
        public short BinderType { get; set; }

        /// <summary>
        /// Gets or sets the ChargeCode.
        /// </summary>
        [MaxLength(50)]
        [Required(AllowEmptyStrings = true)]
        public string ChargeCode { get; set; }

        /// <summary>
        /// This is the only identifier without a validation attribute, so a request with no lead
        /// partner still passes validation.
        /// </summary>
        public StaffGuid LeadPartner { get; set; }

        /// <summary>
        /// The year end date must satisfy both the general date rule and the year-end rule; failing
        /// either one rejects the request.
        /// </summary>
        [RequiredValidDate]
        [RequiredValidYearEndDate]
        public DateTime? YearEndDate { get; set; }

        [Required]
        public PeriodSequence PeriodSequenceTypeId { get; set; }

        /// <summary>
        /// The period number is an int, so it is never null. Its range is enforced only by
        /// RequiredValidPeriod.
        /// </summary>
        [RequiredValidPeriod]
        public int PeriodNumber { get; set; }

        [RequiredValidDate]
        public DateTime? BeginningDate { get; set; }

        [RequiredValidDate]
        public DateTime? EndingDate { get; set; }

        [Required]
        public StaffGuid LoggedInStaffGuid { get; set; }

        [RequiredValidDate]
        public DateTime? DueDate { get; set; }

        [Required]
        public ClientGuid ClientId { get; set; }

        [Required]
        public FileRoomGuid CentralFileRoomId { get; set; }
    }
}
