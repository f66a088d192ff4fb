// LU_RightsGroupDataModel: a row of the LU_RightsGroup table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_RightsGroupDataModel
    {
        public string Description { get; set; }
        public byte[] Rights { get; set; }
        public short RightsGroupid { get; set; }
        public string Title { get; set; }
        public short? dbflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
    }
}
