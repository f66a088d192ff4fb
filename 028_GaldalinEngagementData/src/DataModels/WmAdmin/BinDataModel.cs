// BinDataModel: a row of the Bin table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinDataModel
    {
        public string BinDBName { get; set; }
        public Guid BinGuid { get; set; }
        public string BinName { get; set; }
        public DateTime CreateDateTime { get; set; }
        public short DBFlag { get; set; }
        public bool Full { get; set; }
        public DateTime? LastChangedDate { get; set; }
        public int? MDBSize { get; set; }
        public int MaxBinders { get; set; }
        public bool Offline { get; set; }
        public string Path { get; set; }
        public Guid? ServerGuid { get; set; }
    }
}
