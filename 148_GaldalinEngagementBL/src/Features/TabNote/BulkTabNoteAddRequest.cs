/*
 * Carries a batch of tab note additions to be handled as one request.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.TabNote
{
    public class BulkTabNoteAddRequest
    {
        public List<TabNoteAddRequest> TabNoteAddRequests { get; set; }
    }
}
