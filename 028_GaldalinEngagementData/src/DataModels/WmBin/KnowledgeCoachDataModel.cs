/*
 * Holds three Guid values, Bid, LfrGuid and KCBid, each exposed through a property that reads and
 * writes its own private field without checks.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class KnowledgeCoachDataModel
    {
        private Guid _bid;
        private Guid _lfrguid;
        private Guid _kcbid;
        public Guid Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        public Guid LfrGuid
        {
            get { return _lfrguid; }
            set { _lfrguid = value; }
        }

        public Guid KCBid
        {
            get { return _kcbid; }
            set { _kcbid = value; }
        }

    }
}
