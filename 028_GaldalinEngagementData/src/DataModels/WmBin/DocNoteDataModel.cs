// DocNoteDataModel: a row of the DocNote table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class DocNoteDataModel
    {
        public Guid LfrGuid { get; set; }
        public Guid bid { get; set; }
        public Guid clearedby { get; set; }
        public Guid createdby { get; set; }
        public short dbflag { get; set; }
        public Guid did { get; set; }
        public Guid docnoteguid { get; set; }
        public short docnotetypeid { get; set; }
        public DateTime? dtcleared { get; set; }
        public DateTime dtcreated { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid? location { get; set; }
        public string note { get; set; }
        public Guid response { get; set; }
        public string subject { get; set; }
        public double? version { get; set; }
    }
}
