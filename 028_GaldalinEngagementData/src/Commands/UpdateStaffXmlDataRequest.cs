/*
 * Describes a staff XML update. ChangeDate defaults to now and is stored as UTC, converted on both
 * set and get, so a local 10:00 at UTC+2 reads back as 08:00.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
    public class UpdateStaffXmlDataRequest
    {
        public UpdateStaffXmlDataRequest()
        {
            ChangeDate = DateTime.Now;
        }

        public StaffGuid StaffGuid { get; set; }

        public string ItemData { get; set; }

        public DateTime ChangeDate
        {
            get { return _changeDate.ToUniversalTime(); }
            set { _changeDate = value.ToUniversalTime(); }
        }

        public bool UpdateLastChangedBy { get; set; }

        private DateTime _changeDate;
    }
}
