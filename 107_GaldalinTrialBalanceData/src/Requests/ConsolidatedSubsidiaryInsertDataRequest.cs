/*
 * Holds the inputs for adding one subsidiary to a consolidated trial balance, as plain get/set
 * pairs over private fields. Nothing is checked or derived. Each setter stores its value as given,
 * so numeric fields read zero and the string flag reads null until assigned.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    using Galdalin.TrialBalance.Infrastructure;

    public class ConsolidatedSubsidiaryInsertDataRequest
    {
        private long _trialBalanceIntId;

        /// <summary>
        /// The column ids, level, period count, sequence and rounding fields are all short, so each
        /// holds only -32768 to 32767. An int value must be cast explicitly before assignment, and
        /// in an unchecked context a larger value wraps, for example 40000 becomes -25536.
        /// </summary>
        private short _consolidatedColumnId;

        private short _consolidationLevel;

        /// <summary>
        /// The value is stored as given; a zero or negative count is not rejected here.
        /// </summary>
        private short _numberOfPriorPeriodsToImport;

        private short _sequence;

        private short _roundToNearestDigit;

        private short _subsidiaryColumnId;

        /// <summary>
        /// The subsidiary document is identified by this AlternateWorkpaperGuid from the
        /// Infrastructure namespace rather than by a numeric id like the other references.
        /// </summary>
        private AlternateWorkpaperGuid _subsidiaryDocGuid;

        private int _subsidiaryGroupingListIntId;

        /// <summary>
        /// This is a free-form string: no setter here limits it to particular flag values, and it
        /// stays null until set.
        /// </summary>
        private string _useNameInThisTrialBalanceFlg;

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

        public short ConsolidationLevel
        {
            get
            {
                return _consolidationLevel;
            }

            set
            {
                _consolidationLevel = value;
            }
        }

        public short NumberOfPriorPeriodsToImport
        {
            get
            {
                return _numberOfPriorPeriodsToImport;
            }

            set
            {
                _numberOfPriorPeriodsToImport = value;
            }
        }

        public short Sequence
        {
            get
            {
                return _sequence;
            }

            set
            {
                _sequence = value;
            }
        }

        public short RoundToNearestDigit
        {
            get
            {
                return _roundToNearestDigit;
            }

            set
            {
                _roundToNearestDigit = value;
            }
        }

        public short SubsidiaryColumnId
        {
            get
            {
                return _subsidiaryColumnId;
            }

            set
            {
                _subsidiaryColumnId = value;
            }
        }

        public AlternateWorkpaperGuid SubsidiaryDocGuid
        {
            get
            {
                return _subsidiaryDocGuid;
            }

            set
            {
                _subsidiaryDocGuid = value;
            }
        }

        public int SubsidiaryGroupingListIntId
        {
            get
            {
                return _subsidiaryGroupingListIntId;
            }

            set
            {
                _subsidiaryGroupingListIntId = value;
            }
        }

        public string UseNameInThisTrialBalanceFlg
        {
            get
            {
                return _useNameInThisTrialBalanceFlg;
            }

            set
            {
                _useNameInThisTrialBalanceFlg = value;
            }
        }
    }
}
