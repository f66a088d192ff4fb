// DocHistDataModel: a row of the DocHist table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class DocHistDataModel
    {
        public Guid LfrGuid { get; set; }
        public Guid bid { get; set; }
        public int dbflag { get; set; }
        public Guid did { get; set; }
        public Guid dochistguid { get; set; }
        public string docindex { get; set; }
        public string docname { get; set; }
        public DateTime dttran { get; set; }
        public Guid performedby { get; set; }
        public int trantype { get; set; }
        public double version { get; set; }
    }
}
