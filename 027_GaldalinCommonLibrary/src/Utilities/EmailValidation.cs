/*
 * Tests an address against a single regular expression, ignoring case, and returns whether it
 * matches.
 */
using System;
using System.Text.RegularExpressions;

namespace Galdalin.CommonLibrary.Utilities
{
    public static class EmailValidation
    {
        public static bool IsValidEmail(string emailAddress)
        {
            bool result = false;

            try
            {
                // The pattern must span the whole input; a null address makes Regex.IsMatch throw
                // ArgumentNullException, which propagates.
                result = Regex.IsMatch(emailAddress, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
                throw;
            }
            
            return result;
        }
    }
}
