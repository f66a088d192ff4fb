// AD_FieldMapDataModel: a row of the AD_FieldMap table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class AD_FieldMapDataModel
    {
        public string AD_FieldName { get; set; }
        public string Admin_FieldName { get; set; }
        public string Admin_TableName { get; set; }
        public Guid Guid { get; set; }
        public DateTime LastChangedDate { get; set; }
        public short dbflag { get; set; }
    }
}
