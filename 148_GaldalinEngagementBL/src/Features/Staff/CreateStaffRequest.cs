/*
 * Carries the fields for creating a staff record, with presence and length rules set as
 * DataAnnotations attributes for a validator to check.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.Staff
{
	public class CreateStaffRequest
	{
        [Required]
		public StaffGuid StaffGuid { get; set; }

		public StaffGuid LoggedinStaffGuid { get; set; }

		public short StaffTitleId { get; set; }

		public short DepartmentId { get; set; }

		/// <summary>
		/// With AllowEmptyStrings false, Required rejects null, empty and whitespace-only values,
		/// so "   " fails even though it has a length of three.
		/// </summary>
		[MaxLength(16)]
		[MinLength(1)]
		[Required(AllowEmptyStrings = false)]
		public string Login { get; set; }

		/// <summary>
		/// Only a length cap applies here, so a null password passes validation.
		/// </summary>
		[MaxLength(64)]
		public string Password { get; set; }

		[MaxLength(32)]
		[MinLength(1)]
		[Required(AllowEmptyStrings = false)]
		public string LastName { get; set; }

		[MaxLength(32)]
		[MinLength(1)]
		[Required(AllowEmptyStrings = false)]
		public string FirstName { get; set; }

		/// <summary>
		/// AllowEmptyStrings true rejects null but accepts "", so an absent middle name must arrive
		/// as an empty string.
		/// </summary>
		[MaxLength(32)]
		[Required(AllowEmptyStrings = true)]
		public string MiddleName { get; set; }

		/// <summary>
		/// For example "A" fails MinLength(2) and "ABCDEFG" fails MaxLength(6).
		/// </summary>
		[MaxLength(6)]
		[MinLength(2)]
		[Required(AllowEmptyStrings = false)]
		public string StaffInitial { get; set; }

		[MaxLength(8)]
		[Required(AllowEmptyStrings = true)]
		public string PersonalTitle { get; set; }

		[MaxLength(128)]
		[Required(AllowEmptyStrings = true)]
		public string WorkeMail { get; set; }

		[MaxLength(128)]
		[Required(AllowEmptyStrings = true)]
		public string HomeEmail { get; set; }

		public bool Active { get; set; }

		[Required(AllowEmptyStrings = true)]
		public string MachineName { get; set; }

		public StaffGuid CreatedBy { get; set; }

		public DateTime CreatedDate { get; set; }

		public Guid? HomeCfrServer { get; set; }

		public short RightsGroupId { get; set; }

		public byte RightsNo { get; set; }

		[MaxLength(32)]
		[Required(AllowEmptyStrings = true)]
		public string PhoneNumber { get; set; }
	}
}
