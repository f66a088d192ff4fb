namespace MELRILIX.Galdalin.PSI.Infrastructure.Helper
{
    internal static class StringExtensions
    {
        /// <summary>
        /// An extension method to mask string with character specified.
        /// </summary>
        public static string Mask(this string actualString, char maskChar)
        {
            // Output length equals input length. For example, "abc" with '*' gives "***", and an
            // empty string gives "".
            string returnString = string.Empty;
            // A null receiver throws NullReferenceException here, since extension methods can be
            // called on null.
            int len = actualString.Length;

            for (int i = 0; i < len; i++)
            {
                returnString += maskChar;
            }
            return returnString;
        }
    }
}
