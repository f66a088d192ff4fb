// PriorDataModel: a row of the Prior table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class PriorDataModel
    {
        public Guid LfrGuid { get; set; }
        public Guid bid { get; set; }
        public short? dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }
        public DateTime pbdate { get; set; }
        public DateTime pedate { get; set; }
        public short periodnum { get; set; }
        public short periodyear { get; set; }
        public DateTime yedate { get; set; }
    }
}
