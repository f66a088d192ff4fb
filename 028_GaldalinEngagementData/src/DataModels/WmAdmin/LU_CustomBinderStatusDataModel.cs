// LU_CustomBinderStatusDataModel: a row of the LU_CustomBinderStatus table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_CustomBinderStatusDataModel
    {
        public string Name { get; set; }
        public short StatusID { get; set; }
        public int dbflag { get; set; }
        public bool hidden { get; set; }
        public DateTime lastchangeddate { get; set; }
    }
}
