// TabNoteDataModel: a row of the TabNote table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class TabNoteDataModel
    {
        public Guid Bid { get; set; }
        public Guid LfrGuid { get; set; }
        public Guid Tab { get; set; }
        public Guid clearedby { get; set; }
        public Guid createdby { get; set; }
        public short dbflag { get; set; }
        public DateTime? dtcleared { get; set; }
        public DateTime dtcreated { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid? location { get; set; }
        public string note { get; set; }
        public Guid response { get; set; }
        public string subject { get; set; }
        public Guid tabnoteguid { get; set; }
        public short tabnotetypeid { get; set; }
        public double? version { get; set; }
    }
}
