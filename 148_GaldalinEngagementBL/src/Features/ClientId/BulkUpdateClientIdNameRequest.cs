/*
 * Batches client id-and-name updates. The constructor starts the list empty, so callers can add to
 * it without a null check.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.ClientId
{
    public class BulkUpdateClientIdNameRequest
    {
        public List<UpdateClientIdAndNameRequest> Requests { get; set; }

        public BulkUpdateClientIdNameRequest()
        {
            Requests = new List<UpdateClientIdAndNameRequest>();
        }
    }
}
