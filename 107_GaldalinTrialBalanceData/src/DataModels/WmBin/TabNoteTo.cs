/*
 * Holds one record that pairs tabnoteguid with three more Guid values as plain read/write
 * properties over private fields; nothing is checked, and its first three properties share names
 * and types with TabNote's.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class TabNoteTo
    {
        //tabnoteguid  
        private Guid _tabnoteguid;
        public Guid tabnoteguid
        {
            get { return _tabnoteguid; }
            set { _tabnoteguid = value; }
        }

        //Bid  
        private Guid _bid;
        public Guid Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        //LfrGuid  
        private Guid _lfrguid1;
        public Guid LfrGuid
        {
            get { return _lfrguid1; }
            set { _lfrguid1 = value; }
        }

        //staffguid  
        private Guid _staffid;
        public Guid staffguid
        {
            get { return _staffid; }
            set { _staffid = value; }
        }
    }
}
