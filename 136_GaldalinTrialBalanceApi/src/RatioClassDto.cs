using System;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Ratio class DTO
    /// </summary>
    public class RatioClassDto
    {
        /// <summary>
        /// Ratio class intId
        /// </summary>
        public int RatioClassIntId { get; set; }

        /// <summary>
        /// Abbreviation for RatioClass
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Ratio Class description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Account class intId
        /// </summary>
        public int AccountClassIntId { get; set; }

        /// <summary>
        /// compare two objects
        /// </summary>
        /// <param name="obj">RatioClassDto</param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            // Comparing exact runtime types keeps a derived type from ever equalling a
            // RatioClassDto, which keeps Equals symmetric.
            if (obj == null || !this.GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                RatioClassDto dto = obj as RatioClassDto;

                // string.Compare with no options is culture sensitive and case sensitive; two null
                // strings compare equal here.
                if ((this.RatioClassIntId == dto.RatioClassIntId)
                    && (string.Compare(this.Abbreviation, dto.Abbreviation) == 0)
                    && (string.Compare(this.Description, dto.Description) == 0)
                    && (this.AccountClassIntId == dto.AccountClassIntId))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Get Hash code
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Objects equal under Equals have the same id and the same string lengths, so they
            // hash the same. For example, id 3, "AB" and "Cash" give (3 << 2) ^ 6 = 12 ^ 6 = 10.
            return ((RatioClassIntId << 2) ^ ((Abbreviation?.Length ?? 0) + (Description?.Length ?? 0))).GetHashCode();
        }

        /// <summary>
        /// Return formatted string
        /// </summary>
        /// <returns>formatted string</returns>
        public override string ToString()
        {
            // Trim drops the tab when both parts are empty, and drops the tab and leading spaces
            // when only Abbreviation is empty, so the tab may not appear in the result.
            return (Abbreviation + "\t" + Description).Trim();
        }
    }
}
