/*
 * Pairs a client guid with a new client id. Neither property carries a validation attribute.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.ClientId
{
    public class UpdateClientIdRequest
    {
        public ClientGuid ClientGuid { get; set; }
        
        public string ClientId { get; set; }
    }
}
