/*
 * Converts trial balance amounts between decimals and strings for the accounts grid and for SQL
 * text files. Each method defaults to the current culture through a shorter overload. Parsing
 * normalizes signs and spaces first, and the string-based text-file path reuses that parsing when
 * its flag is set.
 */
using System;
using System.Globalization;
using Galdalin.CommonLibrary;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Import.Helpers
{
    public static class BalanceFormatter
    {
        public static string FormatBalanceForAccountsGrid(this decimal value) {
            return FormatBalanceForAccountsGrid(value, CultureInfo.CurrentCulture);
        }

        public static string FormatBalanceForAccountsGrid(decimal value, CultureInfo cultureInfo) {
            // N2 gives two decimals with group separators, so 1234.5 becomes "1,234.50" under
            // en-US; a non-breaking space (code point 160) used as a separator becomes a plain
            // space.
            return value.ToString("N2", cultureInfo).Replace(char.ConvertFromUtf32(160), " ").Trim();
        }

        public static decimal ExtractBalanceFromString(this string balanceAsString) {
            return ExtractBalanceFromString(balanceAsString, CultureInfo.CurrentCulture);
        }

        public static decimal ExtractBalanceFromString(string balanceAsString, CultureInfo cultureInfo) {
            // Moves a minus sign to the front wherever it appears, so "1 234,50-" becomes "-1
            // 234,50"; repeated minus signs collapse to one.
            if (balanceAsString.Contains("-")) {
                balanceAsString = string.Format("-{0}", balanceAsString.Replace("-", string.Empty));
            }

            balanceAsString = balanceAsString.Replace("+", string.Empty);
            // Strips plain spaces, so grid output grouped with spaces has no separators left when
            // parsed.
            balanceAsString = balanceAsString.Replace(" ", string.Empty);
            try {
                return GaldalinConvert.ToDecimal(balanceAsString, cultureInfo.NumberFormat);
            }
            catch (FormatException) {
                //if we can't handle format as provided by user
                //default is to go with a predefined standard format (en-US)
                return GaldalinConvert.ToDecimal(balanceAsString, CultureInfo.GetCultureInfo("en-US").NumberFormat);
            }
        }

        public static string FormatBalanceForSqlTextFile(string value, bool isFrenchCanada) {
            return FormatBalanceForSqlTextFile(value, isFrenchCanada, CultureInfo.CurrentCulture);
        }

        public static string FormatBalanceForSqlTextFile(string value, bool isFrenchCanada, CultureInfo cultureInfo) {
            // With the flag set, the value is parsed and rewritten in the culture's general format
            // without grouping; otherwise only commas are removed, so "1,234.50" becomes
            // "1234.50".
            return isFrenchCanada ? 
                ExtractBalanceFromString(value, cultureInfo).ToString(cultureInfo.NumberFormat) :
                value.Replace(",", string.Empty);
        }

        public static string FormatBalanceForSqlTextFile(double value) {
            return FormatBalanceForSqlTextFile(value, CultureInfo.CurrentCulture);
        }

        public static string FormatBalanceForSqlTextFile(double value, CultureInfo cultureInfo) {
            return value.ToString(cultureInfo.NumberFormat);
        }
    }
}
