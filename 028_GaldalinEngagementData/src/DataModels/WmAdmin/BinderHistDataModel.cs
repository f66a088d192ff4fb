// BinderHistDataModel: a row of the BinderHist table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinderHistDataModel
    {
        public Guid Bid { get; set; }
        public Guid BinderHistGuid { get; set; }
        public Guid LfrGuid { get; set; }
        public Guid PerformedBy { get; set; }
        public short TranType { get; set; }
        public DateTime dtTran { get; set; }
    }
}
