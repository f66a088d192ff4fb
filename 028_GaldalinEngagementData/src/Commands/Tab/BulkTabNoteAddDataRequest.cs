/*
 * Holds a list of tab note add requests so several notes travel as one request. The property
 * returns and replaces the backing list directly.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    public class BulkTabNoteAddDataRequest 
    {
        /// <summary>
        /// No null check is made, so the list is null until a caller sets it.
        /// </summary>
        private List<TabNoteAddDataRequest> _tabNoteDataRequests;

        public List<TabNoteAddDataRequest> TabNoteDataRequests
        {
            get { return _tabNoteDataRequests; }
            set { _tabNoteDataRequests = value; }
        }
    }
}
