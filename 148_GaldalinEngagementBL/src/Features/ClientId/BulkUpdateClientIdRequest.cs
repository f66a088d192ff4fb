/*
 * Batches client id updates in a list that starts empty. The property is private, so only code
 * inside this class can reach the list.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.ClientId
{
    public class BulkUpdateClientIdRequest
    {
        private List<UpdateClientIdRequest> Requests { get; set; }

        public BulkUpdateClientIdRequest()
        {
            Requests = new List<UpdateClientIdRequest>();
        }
    }
}
