using System;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Represents an Account type key dto.
    /// </summary>
    public class AccountTypeDto
    {
        /// <summary>
        /// Account Type Int ID to be searched for on the server ( this is not stored database id - but unique page id - stored in excel)
        /// </summary>
        public Int16 AccountTypeIntId { get; set; }

        /// <summary>
        /// Account type name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Account type description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Equals override
        /// </summary>
        /// <param name="obj">Account Type object</param>
        /// <returns>true/false</returns>
        public override bool Equals(object obj)
        {

            // Only the exact same runtime type can be equal.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            var p = (obj as AccountTypeDto);
            // string.Compare on Name and Description treats two null values as equal. The
            // comparison is culture-sensitive, unlike the ordinal compare in AccountDto.
            if (AccountTypeIntId == p.AccountTypeIntId && string.Compare(Name, p.Name) == 0 && string.Compare(Description, p.Description) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Get Has code function override
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash combines the id shifted left by 2 with the Name length. For example, id 2
            // with a Name of length 6 gives 8 ^ 6 = 14. Description is left out, which is allowed
            // because it only narrows equality.
            return (AccountTypeIntId << 2 ^ (Name?.Length ?? 0)).GetHashCode();
        }
        /// <summary>
        /// Overriden To string function
        /// </summary>
        /// <returns>AccountType name</returns>
        public override string ToString()
        {
            // This joins Name and Description with a tab. Trim removes the tab when either part is
            // empty.
            return (Name + "\t" + Description).Trim();
        }
    }
}
