/*
 * Carries one client's new id and names along with change metadata. Its data annotations cap
 * ClientId at 12 characters and each name at 64. Because AllowEmptyStrings is set, an empty string
 * passes Required but null does not. The constructor sets both names to empty, so a fresh instance
 * fails only if ClientId is left null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.ClientId
{
    public class UpdateClientIdAndNameRequest
    {
        [Required]
        public ClientGuid ClientGuid { get; set; }
        
        [Required(AllowEmptyStrings = true)]
        [MaxLength(12)]
        public string ClientId { get; set; }
        
        [Required(AllowEmptyStrings = true)]
        [MaxLength(64)]
        public string ClientName { get; set; }
        
        [Required(AllowEmptyStrings = true)]
        [MaxLength(64)]
        public string ClientName2 { get; set; }
        
        public string EntityTypeName { get; set; }
        
        public StaffGuid LastChangedBy { get; set; }
        
        public DateTime LastChangedDate { get; set; }

        public UpdateClientIdAndNameRequest()
        {
            ClientName = string.Empty;
            ClientName2 = string.Empty;
        }
    }
}
