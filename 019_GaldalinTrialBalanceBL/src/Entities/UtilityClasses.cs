/*
 * Two plain data holders with no logic beyond storing values. BalanceType carries a set of integer
 * IDs, a prior period number and an abbreviation, and prints as that abbreviation. FundMask is
 * three public fields: a start position, a length and a flag.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public class BalanceType
    {
        private long trialBalanceIntIdField;


        private int balanceTypePeriodMappingIntIDField;

        private int balanceTypeIntIDField;

        private int priorPeriodNoField;

        private string abbreviationField;

        public long TrialBalanceIntID
        {
            get { return trialBalanceIntIdField; }
            set { trialBalanceIntIdField = value; }
        }

        public int BalanceTypePeriodMappingIntID
        {
            get { return balanceTypePeriodMappingIntIDField; }
            set { balanceTypePeriodMappingIntIDField = value; }
        }

        public int BalanceTypeIntID
        {
            get { return balanceTypeIntIDField; }
            set { balanceTypeIntIDField = value; }
        }

        public int PriorPeriodNo
        {
            get { return priorPeriodNoField; }
            set { priorPeriodNoField = value; }
        }

        public string Abbreviation
        {
            get { return abbreviationField; }
            set { abbreviationField = value; }
        }

        /// <summary>
        /// Returns the Abbreviation as is, so an instance whose abbreviation was never set prints
        /// as null.
        /// </summary>
        public override string ToString()
        {
            return Abbreviation;
        }
    }

    /// <summary>
    /// Has only public fields and no constructor, so every field starts at false or 0 until a
    /// caller sets it.
    /// </summary>
    public class FundMask
    {
        public bool bNotUsed;
        public int iLength;
        public int iStartPosition;
    }
}
