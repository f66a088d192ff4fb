/*
 * Carries the input for creating a client: the owning file room and client identifiers, plus name,
 * address, contact and tax-identifier fields. The DataAnnotations attributes only take effect when
 * a caller runs a validator over the object, and assignment checks nothing.
 */
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Client
{
    public class CreateClientRequest
    {
        /// <summary>
        /// Carries no validation attribute, so a validator accepts any value here, unlike the two
        /// identifiers below.
        /// </summary>
        public StaffGuid LoggedinStaffGuid { get; set; }
        [Required]
        public FileRoomGuid FileRoomGuid { get; set; }
        [Required]
        public ClientGuid ClientGuid { get; set; }
        /// <summary>
        /// AllowEmptyStrings set to true means null fails validation but an empty string passes;
        /// most string fields below use the same pairing with their own length cap, so 13
        /// characters fails here.
        /// </summary>
        [MaxLength(12)]
        [Required(AllowEmptyStrings = true)]
        public string ClientId { get; set; }
        /// <summary>
        /// Name is the only string that must hold text: an empty or whitespace-only value fails
        /// Required.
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
        /// With no attributes, null and any length pass validation; the same holds for both
        /// extensions, Credithold and Prospect.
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
        /// <summary>
        /// A non-nullable short, so an unset value arrives as 0, whereas IndustryType below can
        /// stay null.
        /// </summary>
        public short EntityTypeId { get; set; }
        public short? IndustryType { get; set; }
        public string Credithold { get; set; }
        public string Prospect { get; set; }
    }
}
