// StaffAddressDataModel: a row of the StaffAddress table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class StaffAddressDataModel
    {
        public short? DBFlag { get; set; }
        public Guid addressguid { get; set; }
        public short addresstypeid { get; set; }
        public string aptnumber { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public bool defaultflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public string province { get; set; }
        public StaffGuid staffguid { get; set; }
        public string state { get; set; }
        public string street1 { get; set; }
        public string street2 { get; set; }
        public string zip { get; set; }
    }
}
