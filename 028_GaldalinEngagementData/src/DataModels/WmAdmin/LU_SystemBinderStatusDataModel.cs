// LU_SystemBinderStatusDataModel: a row of the LU_SystemBinderStatus table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_SystemBinderStatusDataModel
    {
        public string Name { get; set; }
        public short StatusID { get; set; }
        public int dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }
        public short sequence { get; set; }
    }
}
