// Staff_RightsGroupDataModel: a row of the Staff_RightsGroup table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class Staff_RightsGroupDataModel
    {
        public short? dbflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public byte rights_no { get; set; }
        public short rightsgroupid { get; set; }
        public Guid staffguid { get; set; }
    }
}
