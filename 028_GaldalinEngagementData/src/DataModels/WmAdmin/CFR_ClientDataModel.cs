// CFR_ClientDataModel: a row of the CFR_Client table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class CFR_ClientDataModel
    {
        public Guid cfrguid { get; set; }
        public Guid clientguid { get; set; }
        public short? dbflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public double? version { get; set; }
    }
}
