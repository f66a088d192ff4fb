/*
 * Describes one trial balance column for API callers, with value equality over its ids and
 * abbreviation.
 */
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.Api
{
    public class PeriodBalanceTypeDto
    {
        public short Id { get; set; }
        public short? ReferencedId { get; set; }
        public short BalanceTypeIntId { get; set; }
        public short? PriorPeriodNumber { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }
        public string Formula { get; set; }
        public bool IsCalculated { get; set; }
        public VarianceType VarianceType { get; set; }
        public short SumOfBetweenId { get; set; }
        public short AndId { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }

            PeriodBalanceTypeDto other = obj as PeriodBalanceTypeDto;

            // Equality needs matching Id, BalanceTypeIntId, SumOfBetweenId and AndId, plus
            // Abbreviations that CompareTo ranks as zero. Description, Formula and the other
            // fields are ignored.
            if (Id == other.Id && BalanceTypeIntId == other.BalanceTypeIntId && SumOfBetweenId == other.SumOfBetweenId && AndId == other.AndId && Abbreviation.CompareTo(other.Abbreviation) == 0)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes only three of the fields Equals compares, which still keeps equal objects on
            // equal hashes. Example: 2, -1, -1 gives 2^-1=-3, then -3^-1=2.
            return (BalanceTypeIntId ^ SumOfBetweenId ^ AndId).GetHashCode();
        }

        public override string ToString()
        {
            return (Abbreviation + "\t" + Description).Trim();
        }
    }
}
