/*
 * Holds one record of nine values as a plain mutable object. Each private field is read and
 * written through exactly one public property, whose getter returns the field and whose setter
 * stores the value unchanged. No property checks, converts or relates values to one another, so
 * any combination can be stored and properties may be set in any order.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class Prior
    {
        private Guid batchId;
        /// <summary>
        /// Int16 limits periodnum and periodyear to -32768 through 32767, so a caller converting
        /// from a wider integer must stay inside that range.
        /// </summary>
        private Int16 periodNum;
        private Int16 periodYear;
        private DateTime yearEndDate;
        private DateTime periodBeginDate;
        private DateTime periodEndDate;
        private DateTime lastChangedDate;
        /// <summary>
        /// dbFlag is the only nullable field, so an unset dbflag reads as null. Every other field
        /// here reads as its type's default until it is assigned.
        /// </summary>
        private Int16? dbFlag;
        private Guid lfrGuid;

        public Guid BatchId
        {
            get
            {
                return batchId;
            }
            set
            {
                batchId = value;
            }
        }

        public Int16 periodnum
        {
            get
            {
                return periodNum;
            }
            set
            {
                periodNum = value;
            }
        }

        public Int16 periodyear
        {
            get
            {
                return periodYear;
            }
            set
            {
                periodYear = value;
            }
        }

        public DateTime yedate
        {
            get
            {
                return yearEndDate;
            }
            set
            {
                yearEndDate = value;
            }
        }

        public DateTime pbdate
        {
            get
            {
                return periodBeginDate;
            }
            set
            {
                periodBeginDate = value;
            }
        }

        public DateTime pedate
        {
            get
            {
                return periodEndDate;
            }
            set
            {
                periodEndDate = value;
            }
        }

        public DateTime lastchangeddate
        {
            get
            {
                return lastChangedDate;
            }
            set
            {
                lastChangedDate = value;
            }
        }

        public Int16? dbflag
        {
            get
            {
                return dbFlag;
            }
            set
            {
                dbFlag = value;
            }
        }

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
    }
}
