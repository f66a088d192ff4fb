// ClientAddressDataModel: a row of the ClientAddress table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class ClientAddressDataModel
    {
        public short? addresstypeid { get; set; }
        public string aptnum { get; set; }
        public string city { get; set; }
        public Guid clientaddressguid { get; set; }
        public Guid clientguid { get; set; }
        public string country { get; set; }
        public short dbflag { get; set; }
        public bool defaultflag { get; set; }
        public DateTime lastchangeddate { get; set; }
        public string province { get; set; }
        public string state { get; set; }
        public string street1 { get; set; }
        public string street2 { get; set; }
        public string zip { get; set; }
    }
}
