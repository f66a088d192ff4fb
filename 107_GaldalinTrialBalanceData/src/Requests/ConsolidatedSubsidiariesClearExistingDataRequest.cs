/*
 * Holds a single trial balance id as a long, with no results part; the id reads zero until it is
 * set.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiariesClearExistingDataRequest
    {
        private long _trialBalanceIntId;

        public long TrialBalanceIntId
        {
            get
            {
                return _trialBalanceIntId;
            }

            set
            {
                _trialBalanceIntId = value;
            }
        }
    }
}
