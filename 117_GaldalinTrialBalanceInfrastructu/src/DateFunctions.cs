/*
 * Converts English textual dates into Canadian French form and pulls a four-digit year out of a
 * date string. LocalizeTextualDate is the entry point: it returns the input unchanged unless
 * Localizer.IsFrenchCanada is set, in which case TransformDateStringToFrenchCanada strips commas
 * and passes the text to ReplaceEnglishMonthWithFrenchMonth. That method looks month names up in
 * the two 1–12 tables, which share the same index. ConvertToYYYY parses independently of the rest,
 * using Convert.ToDateTime and the current culture.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class DateFunctions
    {
        #region Public Methods

        /// <summary>
        /// Null or empty input yields an empty string; otherwise every comma is removed before the
        /// month swap, so "January 5, 2020" becomes "January 5 2020" and then "janvier 5 2020".
        /// </summary>
        public static string TransformDateStringToFrenchCanada(string dateString)
        {
            var result = !string.IsNullOrEmpty(dateString)
                ? ReplaceEnglishMonthWithFrenchMonth(dateString.Replace(",", string.Empty))
                : string.Empty;

            return result;
        }

        /// <summary>
        /// Scans months 1 to 12 and returns after the first month whose English name occurs in the
        /// text, so at most one month name is translated per call.
        /// </summary>
        public static string ReplaceEnglishMonthWithFrenchMonth(string dateString)
        {
            // Detection compares upper-cased copies, so "january" and "JANUARY" are both found.
            var dateStringUpCase = dateString.ToUpper();

            for (int month = 1; month <= 12; month++)
            {
                var englishMonth = GetEnglishMonth(month);
                var frenchMonth = GetFrenchMonth(month);

                if (!string.IsNullOrEmpty(englishMonth))
                {
                    if (dateStringUpCase.Contains(englishMonth.ToUpper()))
                    {
                        // Replacement starts at character 1, replaces every occurrence (count -1)
                        // and, with CompareMethod.Binary, matches case exactly against the
                        // original string.
                        return Strings.Replace(dateString, englishMonth, frenchMonth, 1, -1, CompareMethod.Binary);
                    }
                }
            }

            // No English month name found, so the text is returned as given.
            return dateString;
        }

        /// <summary>
        /// Null, empty or whitespace-only input gives an empty string even under French Canada;
        /// otherwise only French Canada changes the text.
        /// </summary>
        public static string LocalizeTextualDate(string dateIn)
        {
            string result = string.Empty;

            if (!string.IsNullOrWhiteSpace(dateIn))
            {
                result = dateIn;
                if (Localizer.IsFrenchCanada)
                    result = TransformDateStringToFrenchCanada(dateIn);
            }

            return result;
        }

        /// <summary>
        /// Returns the year as four digits, e.g. "2021-03-31" gives "2021"; blank or unparseable
        /// input gives an empty string, because any exception is swallowed.
        /// </summary>
        public static string ConvertToYYYY(string dateString)
        {
            string result = string.Empty;

            try
            {
                if (!string.IsNullOrWhiteSpace(dateString))
                {
                    result = Convert.ToDateTime(dateString).ToString("yyyy");
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs in finally, so the input and result are traced even when parsing throws.
                GaldalinTrace.WriteFunctionCall(string.Format("'{0}'", dateString), string.Format("'{0}'", result));
            }

            return result;
        }

        #endregion

        #region Month Names

        /// <summary>
        /// Index 1 is January; any value outside 1–12 throws ArgumentException, so callers must
        /// stay in that range.
        /// </summary>
        public static string GetEnglishMonth(int month)
        {
            switch (month)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
                default:
                    throw new ArgumentException("Not in range 1-12", "month");
            }
        }

        /// <summary>
        /// Same index order as GetEnglishMonth, so the two tables must be changed together.
        /// </summary>
        public static string GetFrenchMonth(int month)
        {
            switch (month)
            {
                case 1:
                    return "janvier";
                case 2:
                    return "février";
                case 3:
                    return "mars";
                case 4:
                    return "avril";
                case 5:
                    return "mai";
                case 6:
                    return "juin";
                case 7:
                    return "juillet";
                case 8:
                    return "août";
                case 9:
                    return "septembre";
                case 10:
                    return "octobre";
                case 11:
                    return "novembre";
                case 12:
                    return "décembre";
                default:
                    throw new ArgumentException("Not in range 1-12", "month");
            }
        }

        #endregion
    }
}
