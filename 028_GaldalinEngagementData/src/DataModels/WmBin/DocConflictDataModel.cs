// DocConflictDataModel: a row of the DocConflict table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class DocConflictDataModel
    {
        public bool KT_OpenedAfterRF { get; set; }
        public Guid LfrGuid { get; set; }
        public Guid LiveEditor { get; set; }
        public Guid assignto { get; set; }
        public DateTime? assigntodate { get; set; }
        public Guid? assigntolocation { get; set; }
        public Guid bid { get; set; }
        public Guid checkoutby { get; set; }
        public Guid checkoutlocation { get; set; }
        public Guid createdby { get; set; }
        public int dbflag { get; set; }
        public bool deleted { get; set; }
        public Guid deletedby { get; set; }
        public Guid did { get; set; }
        public short doctype { get; set; }
        public DateTime? dtcreated { get; set; }
        public DateTime? dtdeleted { get; set; }
        public DateTime? dtmodified { get; set; }
        public string ee_fileext { get; set; }
        public string ee_rffilepath { get; set; }
        public Guid ee_tbguid { get; set; }
        public bool? freeze { get; set; }
        public string indx { get; set; }
        public Guid lastsyncwith { get; set; }
        public bool locked { get; set; }
        public Guid modifiedby { get; set; }
        public string name { get; set; }
        public Guid newdocguid { get; set; }
        public string pwd { get; set; }
        public short rollforward { get; set; }
        public Guid se_grouplinkid { get; set; }
        public Guid? se_paid { get; set; }
        public string se_ruletype { get; set; }
        public short se_seq { get; set; }
        public short se_status { get; set; }
        public Guid signature { get; set; }
        public Guid tab { get; set; }
        public string title { get; set; }
        public double version { get; set; }
    }
}
