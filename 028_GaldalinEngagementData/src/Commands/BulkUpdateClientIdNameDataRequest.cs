/*
 * Groups the client updates for one bulk call; the list starts empty, never null.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Commands
{
    public class BulkUpdateClientIdNameDataRequest
    {
        public List<BulkUpdateClientIdNameData> Requests { get; set; }
        public BulkUpdateClientIdNameDataRequest()
        {
            Requests = new List<BulkUpdateClientIdNameData>();
        }
    }
}
