// ClientContactDataModel: a row of the ClientContact table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class ClientContactDataModel
    {
        public DateTime? birthday { get; set; }
        public Guid clientcontactguid { get; set; }
        public Guid clientguid { get; set; }
        public short contacttypeid { get; set; }
        public short dbflag { get; set; }
        public string department { get; set; }
        public string email { get; set; }
        public string firstname { get; set; }
        public string jobtitle { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public string lastname { get; set; }
        public string memo { get; set; }
        public string middlename { get; set; }
        public string personaltitle { get; set; }
        public string primarycontact { get; set; }
        public string pwd { get; set; }
        public string spouse { get; set; }
        public string userid { get; set; }
    }
}
