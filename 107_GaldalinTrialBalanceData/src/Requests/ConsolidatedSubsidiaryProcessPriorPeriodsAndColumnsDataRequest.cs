/*
 * Carries the ids linking one subsidiary trial balance to a consolidated one, plus the
 * subsidiary's column, bin name and abbreviation, as plain get/set pairs. The setters store values
 * unchanged. The two strings therefore stay null and the numeric ids stay zero until a caller
 * assigns them.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest
    {
        /// <summary>
        /// Both trial balance ids are long, while both column ids are short, so copying a column id
        /// from an int needs an explicit cast.
        /// </summary>
        private long _consolidatedTrialBalanceId;

        private long _subsidiaryTrialBalanceId;

        private short _subsidiaryColumnBalanceId;

        /// <summary>
        /// No length or content check happens here, so an empty or null name passes through as
        /// given.
        /// </summary>
        private string _subsidiaryBinName;

        private short _consolidatedColumnId;

        private string _subsidiaryAbbreviation;

        public long ConsolidatedTrialBalanceId
        {
            get
            {
                return _consolidatedTrialBalanceId;
            }

            set
            {
                _consolidatedTrialBalanceId = value;
            }
        }

        public long SubsidiaryTrialBalanceId
        {
            get
            {
                return _subsidiaryTrialBalanceId;
            }

            set
            {
                _subsidiaryTrialBalanceId = value;
            }
        }

        public short SubsidiaryColumnBalanceId
        {
            get
            {
                return _subsidiaryColumnBalanceId;
            }

            set
            {
                _subsidiaryColumnBalanceId = value;
            }
        }

        public string SubsidiaryBinName
        {
            get
            {
                return _subsidiaryBinName;
            }

            set
            {
                _subsidiaryBinName = value;
            }
        }

        public short ConsolidatedColumnId
        {
            get
            {
                return _consolidatedColumnId;
            }

            set
            {
                _consolidatedColumnId = value;
            }
        }

        public string SubsidiaryAbbreviation
        {
            get
            {
                return _subsidiaryAbbreviation;
            }

            set
            {
                _subsidiaryAbbreviation = value;
            }
        }
    }
}
