// The string checks this part calls as extension methods (text.EscapeForSql(), cell.IsInvalidGroupIndex() ...): they
// stand in the tree as plain static methods of 117's GlobalFunctions and 019's InvalidCharacters; these forward to them.
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import
{
    internal static class StringValidationExtensions
    {
        internal static string EscapeForSql(this string input) => GlobalFunctions.EscapeForSql(input);

        internal static string RemoveInvalidChar(this string input) => InvalidCharacters.RemoveInvalidChar(input);

        internal static int IsInvalidGroupIndex(this string groupIndex) => InvalidCharacters.IsInvalidGroupIndex(groupIndex);

        internal static int IsInvalidAccountNumber(this string accountNumber) => InvalidCharacters.IsInvalidAccountNumber(accountNumber);

        internal static int IsInvalidAccountDescription(this string description) => InvalidCharacters.IsInvalidAccountDescription(description);
    }
}
