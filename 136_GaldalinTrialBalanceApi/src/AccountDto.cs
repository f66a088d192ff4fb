using System;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Represents dto which represent a account
    /// </summary>
    public class AccountDto
    {
        /// <summary>
        /// Account Int ID to be searched for on the server ( this is not stored database id - but unique page id - stored in excel)
        /// </summary>
        public int AccountIntId { get; set; }
        /// <summary>
        /// Excel row? - No means undefined actually in excel row value is probably abbreviations
        /// </summary>
        public string AccountCharNo { get; set; }
        /// <summary>
        /// Account Description or the name of the account which is normallly the text against account number in excel
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// is Rounding Account
        /// </summary>
        public string IsRoundingAccount { get; set; }
        /// <summary>
        /// Allow Delete Flag
        /// </summary>
        public string AllowDeleteFlg { get; set; }
        /// <summary>
        /// Currency Symbol
        /// </summary>
        public string CurrencySymbol { get; set; }
        /// <summary>
        /// Flip Display Flag
        /// </summary>
        public string FlipDisplayFlg { get; set; }
        /// <summary>
        /// Sign Flag
        /// </summary>
        public string SignFlg { get; set; }
        /// <summary>
        /// Inactive Flag
        /// </summary>
        public string InactiveFlg { get; set; }
        /// <summary>
        /// is retained account Flag
        /// </summary>
        public string IsRetainedEarningAccountFlg { get; set; }
        /// <summary>
        /// Fund Int ID
        /// </summary>
        public int FundIntId { get; set; }

        /// <summary>
        /// Equals override
        /// </summary>
        /// <param name="obj">Account Type object</param>
        /// <returns>true/false</returns>
        public override bool Equals(object obj)
        {
            // The "as" cast already rejects null and unrelated types. The GetType check then also
            // rejects subclasses.
            var p = (obj as AccountDto);
            if (p == null || GetType() != obj.GetType())
            {
                return false;
            }

            // AccountCharNo is compared ordinally, so the comparison is case-sensitive and
            // culture-independent. Two null values compare equal.
            return AccountIntId == p.AccountIntId && string.Compare(AccountCharNo, p.AccountCharNo, StringComparison.Ordinal) == 0;
        }
        /// <summary>
        /// Get Has code function override
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash reads only the fields that Equals compares, and treats a null AccountCharNo
            // as length zero.
            return (AccountIntId << 2 ^ (AccountCharNo == null ? 0 : AccountCharNo.Length)).GetHashCode();
        }
        /// <summary>
        /// Overriden To string function
        /// </summary>
        /// <returns>Account name</returns>
        public override string ToString()
        {
            // The result is the number and description separated by a space. Trim drops the space
            // when one of them is empty or null.
            return (AccountCharNo + " " + Description).Trim();
        }
    }

}
