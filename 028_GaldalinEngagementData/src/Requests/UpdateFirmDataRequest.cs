/*
 * Holds the values for one firm record in an update request: identifiers, name, URL, status,
 * dates, modifier and group code. Status and group code are nullable, so they can be left without
 * a value.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Requests
{
    public class UpdateFirmDataRequest
    {
        public Guid Firmguid { get; set; }
        public Guid Lfrguid { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Custid { get; set; }
        public short? Firmstatus { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime Lastchangeddate
        {
            get;
            set;
        }

        public Guid Modifiedby { get; set; }
        public int? GroupCode { get; set; }
    }
}
