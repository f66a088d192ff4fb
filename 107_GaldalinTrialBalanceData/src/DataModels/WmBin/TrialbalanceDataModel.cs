/*
 * Holds four identifiers as a mutable data carrier with no behaviour of its own. Each property
 * reads or writes its backing field directly, with no validation or conversion, so callers may set
 * them in any order and any value is kept as given.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class TrialBalanceDataModel
    {
        #region Private variables

        /// <summary>
        /// Each Guid field holds the default Guid value until its setter runs, so an identifier
        /// that was never set cannot be told apart from one explicitly set to that default.
        /// </summary>
        private Guid batchId;
        private Guid lfrGuid;
        private Guid divisionId;
        private Guid trialBalanceGuid;
        #endregion
        #region Public properties
        public Guid BatchId
        {
            get
            {
                return batchId;
            }
            set
            {
                {
                    batchId = value;
                }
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
                {
                    lfrGuid = value;
                }
            }
        }
        public Guid DivisionId
        {
            get
            {
                return divisionId;
            }
            set
            {
                {
                    divisionId = value;
                }
            }
        }
        public Guid TrialBalanceGuid
        {
            get
            {
                return trialBalanceGuid;
            }
            set
            {
                {
                    trialBalanceGuid = value;
                }
            }
        }
        #endregion

    }
}
