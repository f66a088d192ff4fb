/*
 * Holds one work-paper reference entry for an account within a trial balance: note, name, index
 * and screen-tip text, plus a type, a year-end date and a last-update time. Each property only
 * reads or writes its private field, with no checks on length, range or null.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class WorkPaperReferenceTextDataModel
    {
		/// <summary>
		/// Leaves all fields at their defaults: the short and int ids are 0, the four strings are
		/// null and both dates are DateTime.MinValue. Any value a caller does not set reads back as
		/// that default.
		/// </summary>
		public WorkPaperReferenceTextDataModel()
		{
		}
        private long trialBalanceIntId;
        public long TrialBalanceIntId
        {
            get
            {
                return this.trialBalanceIntId;
            }
            set
            {
                this.trialBalanceIntId = value;
            }
        }
        /// <summary>
        /// As a short, this id is limited to -32768 through 32767. A wider value has to be cast
        /// before assignment and wraps when it is; for example, (short)40000 gives -25536.
        /// </summary>
        private short balanceTypePeriodMappingIntId;
        public short BalanceTypePeriodMappingIntId
        {
            get
            {
                return this.balanceTypePeriodMappingIntId;
            }
            set
            {
                this.balanceTypePeriodMappingIntId = value;
            }
        }
        /// <summary>
        /// This id is an int, narrower than the long TrialBalanceIntId above.
        /// </summary>
        private int accountIntId;
        public int AccountIntId
        {
            get
            {
                return this.accountIntId;
            }
            set
            {
                this.accountIntId = value;
            }
        }
        private string note;
        public string Note
        {
            get
            {
                return this.note;
            }
            set
            {
                this.note = value;
            }
        }
        private string workPaperReferenceName;
        public string WorkPaperReferenceName
        {
            get
            {
                return this.workPaperReferenceName;
            }
            set
            {
                this.workPaperReferenceName = value;
            }
        }
        private string workPaperReferenceIndex;
        public string WorkPaperReferenceIndex
        {
            get
            {
                return this.workPaperReferenceIndex;
            }
            set
            {
                this.workPaperReferenceIndex = value;
            }
        }
        /// <summary>
        /// The setter accepts any string, including null or empty.
        /// </summary>
        private string screenTip;
        public string ScreenTip
        {
            get
            {
                return this.screenTip;
            }
            set
            {
                this.screenTip = value;
            }
        }
        private short typeIntId;
        public short TypeIntId
        {
            get
            {
                return this.typeIntId;
            }
            set
            {
                this.typeIntId = value;
            }
        }
        /// <summary>
        /// The year end is kept as a full DateTime, and the setter does not strip any time part.
        /// </summary>
        private DateTime yearEndDt;
        public DateTime YearEndDt
        {
            get
            {
                return this.yearEndDt;
            }
            set
            {
                this.yearEndDt = value;
            }
        }
        private DateTime lastUpdatedDtTm;
        public DateTime LastUpdatedDtTm
        {
            get
            {
                return this.lastUpdatedDtTm;
            }
            set
            {
                this.lastUpdatedDtTm = value;
            }
        }
    }
}
