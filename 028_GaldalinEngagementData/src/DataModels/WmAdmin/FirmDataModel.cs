// FirmDataModel: a row of the Firm table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class FirmDataModel
    {
        public int? GroupCode { get; set; }
        public string custid { get; set; }
        public DateTime dtcreated { get; set; }
        public Guid firmguid { get; set; }
        public short? firmstatus { get; set; }
        public DateTime lastchangeddate { get; set; }
        public Guid lfrguid { get; set; }
        public Guid modifiedby { get; set; }
        public string name { get; set; }
        public string url { get; set; }
    }
}
