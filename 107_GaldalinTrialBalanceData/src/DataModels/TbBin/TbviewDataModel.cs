/*
 * Holds the values of one trial-balance view record as plain get/set properties over private
 * fields, with no validation or logic beyond starting the id at -1.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class TbviewDataModel
    {
		/// <summary>
		/// Sets TbviewIntId to -1 instead of the short default of 0, so a new instance reads -1
		/// until a caller assigns an id. Name and DoNotDeleteFlg stay null, and LastUpdatedDtTm
		/// stays DateTime.MinValue.
		/// </summary>
		public TbviewDataModel()
		{
			TbviewIntId = -1;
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

        private short tbviewIntId;
        public short TbviewIntId
        {
            get
            {
                return this.tbviewIntId;
            }
            set
            {
                this.tbviewIntId = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// This flag is a string, not a bool, and the setter stores whatever text it is given.
        /// </summary>
        private string doNotDeleteFlg;
        public string DoNotDeleteFlg
        {
            get
            {
                return this.doNotDeleteFlg;
            }
            set
            {
                this.doNotDeleteFlg = value;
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
