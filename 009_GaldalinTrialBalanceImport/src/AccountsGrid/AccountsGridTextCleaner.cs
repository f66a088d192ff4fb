/*
 * Normalises text pasted into the accounts grid before it is stored. Every value is trimmed and
 * cut to 255 characters, and account numbers get no other change. Descriptions lose dollar signs
 * and have runs of spaces collapsed. Balance columns drop dollar signs and turn a parenthesised
 * amount into a negative one.
 */
using System;
using System.Linq;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    class AccountsGridTextCleaner
    {
        private const int MaxTextValueLength = 255;

        public static string FixDescription(string desc)
        {
            // An empty description is returned unchanged. Replacing the longest space runs first
            // collapses most runs to one space, so "A$  B" becomes "A   B" and then "A B". Spaces
            // before commas and periods move after them, so "Cash ,net" becomes "Cash, net".
            return desc.Length <= 0
                       ? desc
                       : desc
                             .TrimEnd(new char[] { })
                             .Replace("$", " ")
                             .Replace("       ", " ")
                             .Replace("      ", " ")
                             .Replace("     ", " ")
                             .Replace("    ", " ")
                             .Replace("   ", " ")
                             .Replace("  ", " ")
                             .Replace(char.ConvertFromUtf32(160), " ")
                             .Replace(" ,", ", ")
                             .Replace(" .", ". ");
        }

        public static string CleanupClipboardTextValue(string value, int colIndex)
        {
            value = value.Trim();
            switch (colIndex)
            {
                case AccountsGridHelper.AccountNumberColumnIndex:
                    // do nothing for account number
                    break;
                case AccountsGridHelper.AccountDescriptionColumnIndex:
                    value = FixDescription(value);
                    break;
                default:
                    value = value.Replace("$", string.Empty);
                    value = ParseParenthesesIntoNegativeBalance(value);
                    // A bare "-" left after cleanup is stored as zero.
                    if (value == "-")
                    {
                        value = "0";
                    }
                    break;
            }

            // Trim too-long values.
            if (value.Length > MaxTextValueLength)
            {
                value = value.Substring(0, MaxTextValueLength);
            }

            return value;
        }

        private static string ParseParenthesesIntoNegativeBalance(string balance)
        {
            // if balance starts with "(" and ends with ")" and has one of each
            // parse the number into a negative number ("(" = "-", remove ")")
            if (balance.StartsWith("(") 
                && balance.EndsWith(")")
                && balance.Count(c => c == '(') == 1
                && balance.Count(c => c == ')') == 1)
            {
                // For example, "(1,234.50)" becomes "-1,234.50". "((5))" has two of each
                // parenthesis and is left unchanged.
                balance = "-" + balance.Replace("(", "").Replace(")", "");
            }

            return balance.Trim();
        }
    }
}
