/*
 * Holds the fields for renaming or re-indexing a tab, with data-annotation rules that a Validator
 * call can check.
 */
namespace Galdalin.Engagement.BL.Features.Tab
{
    using System.ComponentModel.DataAnnotations;

    using Galdalin.Engagement.Infrastructure.Guids;

    public class TabUpdateRequest
    {
        [Required]
        public FileRoomGuid FileRoomGuid { get; set; }

        [Required]
        public BinderGuid BinderGuid { get; set; }

        [Required]
        public TabGuid TabGuid { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets Index be "" but not null, while the plain Required on Name
        /// rejects null, empty and whitespace-only strings.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Index { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public StaffGuid ChangedByGuid { get; set; }

        [Required]
        public string MachineName { get; set; }
    }
}
