// KCBinderDataModel: a row of the KCBinder table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.KCAdmin
{
    public class KCBinderDataModel
    {
        public int BinIntId { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public Guid KCBinderGuid { get; set; }
        public DateTime LastUpdatedDtTm { get; set; }
    }
}
