/*
 * Stores one entry as a mutable record: three Guid values, a short TranType code, a dtTran time
 * and a PerformedBy Guid. Every property reads and writes its backing field directly with no
 * checks. Any value is accepted, including Guid.Empty or a negative code.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BinderHistDataModel
    {
        private Guid bid;
        public Guid Bid
        {
            get
            {
                return bid;
            }
            set
            {
                bid = value;
            }
        }

        private Guid lfrGuid;

        public Guid LfrGuid
        {
            get
            {
                return lfrGuid;
            }
            set
            {
                lfrGuid = value;
            }
        }
        
        private Guid binderHistGuid;

        public Guid BinderHistGuid
        {
            get
            {
                return binderHistGuid;
            }
            set
            {
                binderHistGuid = value;
            }
        }

        /// <summary>
        /// As a short, the code is limited to -32768 through 32767, and this class gives no meaning
        /// to any value.
        /// </summary>
        private short tranType;

        public short TranType
        {
            get
            {
                return tranType;
            }
            set
            {
                tranType = value;
            }
        }

        /// <summary>
        /// Not nullable, so an unset time reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dttran;

        public DateTime dtTran
        {
            get
            {
                return dttran;
            }
            set
            {
                dttran = value;
            }
        }

        private Guid performedBy;

        public Guid PerformedBy
        {
            get
            {
                return performedBy;
            }
            set
            {
                performedBy = value;
            }
        }

    }

}
