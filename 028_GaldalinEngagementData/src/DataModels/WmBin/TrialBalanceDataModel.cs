// TrialBalanceDataModel: a row of the TrialBalance table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class TrialBalanceDataModel
    {
        public Guid Bid { get; set; }
        public Guid Did { get; set; }
        public Guid LfrGuid { get; set; }
        public Guid TrialBalanceGuid { get; set; }
    }
}
