namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Represents an Account class dto.
    /// </summary>
    public class AccountClassDto
    {
        /// <summary>
        /// Account Class Int ID to be searched for on the server ( this is not stored database id - but unique page id - stored in excel)
        /// </summary>
        public int AccountClassIntId { get; set; }

        /// <summary>
        /// Account type int id
        /// </summary>
        public short? AccountTypeIntId { get; set; }

        /// <summary>
        /// Account type abbrevation
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Description as the account class name
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Sequence of class which define hierarchy
        /// </summary>
        public short Sequence { get; set; }

        /// <summary>
        /// Equals override
        /// </summary>
        /// <param name="obj">Account Class object</param>
        /// <returns>true/false</returns>
        public override bool Equals(object obj)
        {
            // Equality requires the exact same runtime type, so a subclass instance never equals a
            // base instance.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            var p = (obj as AccountClassDto);
            // Abbreviation and Description are ignored, so dtos that differ only in text are equal
            // and collide as dictionary keys.
            return AccountClassIntId == p.AccountClassIntId &&
                    AccountTypeIntId == p.AccountTypeIntId &&
                   Sequence == p.Sequence;
        }
        /// <summary>
        /// Get Has code function override
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Sequence is XORed into the id shifted left by 2. For example, id 3 with Sequence 5
            // gives (12 ^ 5) = 9. Equal dtos always share a hash because both inputs take part in
            // Equals.
            return (AccountClassIntId << 2 ^ Sequence).GetHashCode();
        }
        /// <summary>
        /// Overriden To string function
        /// </summary>
        /// <returns>AccountClass name</returns>
        public override string ToString()
        {
            // Trim removes the tab when either part is empty, but a null Abbreviation or
            // Description is concatenated as an empty string.
            return (Abbreviation + "\t" + Description).Trim();
        }
    }

}
