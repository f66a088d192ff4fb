using System;
using System.Linq;
using System.Text;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Lightweight class to contain interesting SubGroup Information
    /// from SubGroupEntity
    /// </summary>
    public class SubGroupDto
    {
        /// <summary>
        /// Primary Key to the UT_SUBGROUP entry
        /// </summary>
        public int SubGroupIntId { get; set; }

        /// <summary>
        /// Foreign Key to the UT_ACCT_CLASS entry providing the primary classification of this subgroup
        /// </summary>
        public int AccountClassIntId { get; set; }

        /// <summary>
        /// First level index value (optional)
        /// </summary>
        public string FirstLevelIndex { get; set; }

        /// <summary>
        /// Line number in the tax return for the current year
        /// </summary>
        public int LineNumInTaxReturn { get; set; }

        /// <summary>
        /// Maximum 50-character string containing the name of the sub-group. Examples, CASH, ACCOUNTS PAYABLE.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Not used - now a code to indicate whether the subgroup is applicable to COOP/ACCPAC financials. But it could be repurposed for this purpose in the future.
        /// </summary>
        public string OptionCode { get; set; }

        /// <summary>
        /// Unique identifier for the parent UT_GROUP of this subgroup (this is an integer type)
        /// </summary>
        public int ParentGroupIntId { get; set; }

        /// <summary>
        /// Foreign key to the Ratio Class of this subGroup entry.
        /// </summary>
        public int RatioClassIntId { get; set; }

        /// <summary>
        /// Second level index value (optional)
        /// </summary>
        public string SecondLevelIndex { get; set; }

        /// <summary>
        /// SEND_TO_TAX, if flagged as 'Y' the entry is sent to tax download. (This is turned
        /// off for subgroups like surplus/deficit)
        /// </summary>
        public bool SendToTax { get; set; }

        /// <summary>
        /// Sequence of SubGroup within the Grouping (Not Enforced).
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Integer used to map this subgroup to a line number on one of the various tax returns
        /// rendered by tax.
        /// </summary>
        public int SuffixNumber { get; set; }


        /// <summary>
        /// We need to compare DTO's by looking at unique fields
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // GetType equality means a derived type never equals a SubGroupDto, even with
            // identical fields.
            if ((obj == null) || (!this.GetType().Equals(obj.GetType())))
            {
                return false;
            }

            var candidate = obj as SubGroupDto;
            // Identity is id, parent group, sequence and second level index. string.Compare treats
            // two null indexes as equal and null as not equal to any string. Name and the other
            // fields are ignored.
            if ((SubGroupIntId == candidate.SubGroupIntId) &&
                (ParentGroupIntId == candidate.ParentGroupIntId) &&
                (Sequence == candidate.Sequence) &&
                (string.Compare(SecondLevelIndex, candidate.SecondLevelIndex) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // SecondLevelIndex is left out of the hash, which keeps equal objects on equal hashes.
            // For example, id 5, parent 3 and sequence 0 give 6, the same as id 6, parent 0 and
            // sequence 0, so collisions are expected. Changing any of these properties after the
            // object is used as a dictionary key breaks lookups.
            return (SubGroupIntId ^ ParentGroupIntId ^ Sequence).GetHashCode();
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append(FirstLevelIndex);
            result.Append(" ");
            result.Append(SecondLevelIndex);
            result.Append(" ");
            result.Append(Name);
            // Trim removes only the outer spaces. For example, FirstLevelIndex "A", a null
            // SecondLevelIndex and Name "CASH" give "A  CASH" with two inner spaces, and with both
            // indexes null the result is just "CASH".
            return result.ToString().Trim();
        }
    }
}
