/*
 * Carries the values for updating one client record, with data-annotation attributes that set
 * which string fields may be null, empty or too long. Each optional field is tagged
 * Required(AllowEmptyStrings = true) plus MaxLength, while Name alone must be non-blank. The
 * constructor presets the two numeric type fields.
 */
namespace Galdalin.Engagement.BL.Features.Client
{
    using Engagement.Data;
    using Extensions;
    using Helpers;
    using Infrastructure.Guids;
    using Galdalin.CommonLibrary;
    using System.ComponentModel.DataAnnotations;

    public class UpdateClientRequest
    {
        public StaffGuid LoggedinStaffGuid { get; set; }

        [Required]
        public ClientGuid ClientGuid { get; set; }

        /// <summary>
        /// Required with AllowEmptyStrings = true rejects only null, so "" passes; MaxLength(12)
        /// then caps the length, so a 13-character value fails. Other fields tagged this way follow
        /// the same rule with their own limit.
        /// </summary>
        [MaxLength(12)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }

        /// <summary>
        /// AllowEmptyStrings = false makes Required reject null, "" and whitespace-only text such
        /// as "  ", so Name needs at least one non-blank character and at most 64.
        /// </summary>
        [MinLength(1)]
        [MaxLength(64)]
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string Name2 { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string Address { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string Address2 { get; set; }

        /// <summary>
        /// With no attributes, null and any length pass validation here; the same holds for
        /// Extension, FaxExtension, Credithold and Prospect.
        /// </summary>
        public string AptNumber { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string City { get; set; }

        [MaxLength(20)]
        [Required(AllowEmptyStrings = true)]
        public string State { get; set; }

        [MaxLength(32)]
        [Required(AllowEmptyStrings = true)]
        public string ZipCode { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string Country { get; set; }

        [MaxLength(64)]
        [Required(AllowEmptyStrings = true)]
        public string Province { get; set; }

        [MaxLength(32)]
        [Required(AllowEmptyStrings = true)]
        public string Phone { get; set; }

        [MaxLength(32)]
        [Required(AllowEmptyStrings = true)]
        public string Fax { get; set; }

        public string Extension { get; set; }

        public string FaxExtension { get; set; }

        public bool DefaultPhone { get; set; }

        public bool DefaultFax { get; set; }

        public bool DefaultAddress { get; set; }

        [MaxLength(128)]
        [Required(AllowEmptyStrings = true)]
        public string Url { get; set; }

        [MaxLength(128)]
        [Required(AllowEmptyStrings = true)]
        public string PrimaryEmail { get; set; }

        [MaxLength(128)]
        [Required(AllowEmptyStrings = true)]
        public string SecondaryEmail { get; set; }

        [MaxLength(10)]
        [Required(AllowEmptyStrings = true)]
        public string FederalId { get; set; }

        [MaxLength(12)]
        [Required(AllowEmptyStrings = true)]
        public string StateId { get; set; }

        public short EntityTypeId { get; set; }

        public short? IndustryType { get; set; }

        public string Credithold { get; set; }

        public string Prospect { get; set; }

        /// <summary>
        /// EntityTypeId and IndustryType start at -1 instead of 0 and null, so a request whose
        /// caller never sets them carries -1.
        /// </summary>
        public UpdateClientRequest()
        {
            EntityTypeId = -1;
            IndustryType = -1;
        }
    }
}
