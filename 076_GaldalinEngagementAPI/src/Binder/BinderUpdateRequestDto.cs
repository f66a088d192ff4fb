using Galdalin.Engagement.BL.Entities.Enums;
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
    /// <summary>
    /// Binder Update request model
    /// </summary>
    public class BinderUpdateRequestDto
    {
        /// <summary>
        /// Binder Name
        /// </summary>
        public string BinderName { get; set; }
        /// <summary>
        /// BinderId
        /// </summary>
        public BinderGuid BinderId { get; set; }
        /// <summary>
        /// FileRoomId
        /// </summary>
        public FileRoomGuid FileRoomId { get; set; }
        /// <summary>
        /// BinderIndex
        /// </summary>
        public string BinderIndex { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// BinderType
        /// </summary>
        public short BinderType { get; set; }
        /// <summary>
        /// PeriodSequenceTypeId
        /// </summary>
        public PeriodSequence PeriodSequenceTypeId { get; set; }
        /// <summary>
        /// YearEndDate
        /// </summary>
        public Nullable<DateTime> YearEndDate { get; set; }
        /// <summary>
        /// BeginningDate
        /// </summary>
        public Nullable<DateTime> BeginningDate { get; set; }
        /// <summary>
        /// EndingDate
        /// </summary>
        public Nullable<DateTime> EndingDate { get; set; }
        /// <summary>
        /// PeriodNumber
        /// </summary>
        public int PeriodNumber { get; set; }
        /// <summary>
        /// ChargeCode
        /// </summary>
        public string ChargeCode { get; set; }
        /// <summary>
        /// LeadPartner
        /// </summary>
        public StaffGuid LeadPartner { get; set; }
        /// <summary>
        /// DateOfReport
        /// </summary>
        public DateTime DateOfReport { get; set; }
        /// <summary>
        /// ReportReleaseDate
        /// </summary>
        public DateTime ReportReleaseDate { get; set; }
        /// <summary>
        /// DCD
        /// </summary>
        public DateTime DCD { get; set; }
        /// <summary>
        /// DCDOverridden
        /// </summary>
        public Nullable<bool> DCDOverridden { get; set; }
        /// <summary>
        /// RetentionPeriodEndDate
        /// </summary>
        public DateTime RetentionPeriodEndDate { get; set; }
        /// <summary>
        /// RetentionOverridden
        /// </summary>
        public Nullable<bool> RetentionOverridden { get; set; }
        /// <summary>
        /// DCDRLastChangedDate
        /// </summary>
        public DateTime DCDRLastChangedDate { get; set; }
        /// <summary>
        /// CustomStatus
        /// </summary>
        public short CustomStatus { get; set; }
        /// <summary>
        /// DueDate
        /// </summary>
        public Nullable<DateTime> DueDate { get; set; }
    }
}
