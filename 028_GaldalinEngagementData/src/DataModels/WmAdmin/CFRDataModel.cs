// CFRDataModel: a row of the CFR table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class CFRDataModel
    {
        public DateTime? MajorInfoLastchangeddate { get; set; }
        public Guid? ServerGuid { get; set; }
        public Guid cfrguid { get; set; }
        public string cfrname { get; set; }
        public string cfrsharepath { get; set; }
        public short? dbflag { get; set; }
        public string description { get; set; }
        public Guid firmguid { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public bool? offline { get; set; }
    }
}
