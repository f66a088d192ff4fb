// BinderDeletedDataModel: a row of the BinderDeleted table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinderDeletedDataModel
    {
        public Guid bid { get; set; }
        public bool? deletedflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid lfrguid { get; set; }
    }
}
