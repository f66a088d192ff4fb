using System;
using PE_GlobalFunctions = Galdalin.TrialBalance.Infrastructure.GlobalFunctions;
using Strings = Microsoft.VisualBasic.Strings;
using Conversion = Microsoft.VisualBasic.Conversion;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.Utils;


namespace Galdalin.TrialBalance.BL.NameDateLink
{
	/// <summary>
    /// Formats data retrieved from a Name/Date Link.
    /// Currently, this is just a series of static "helper functions".
    /// </summary>
    public static class NameDateLinkFormatter
    {
        #region DateTime formatting

        /// <summary>
        /// Format the specified date to text.
        /// </summary>
        /// <param name="date">
        /// A date represented as a string.
        /// </param>
        /// <returns>
        /// A string containing the formatted date,
        /// or an empty string if <paramref name="date"/> is either <c>null</c> or an empty string.
        /// </returns>
        /// <remarks>
        /// This is a private helper function to which callers must pass a string
        /// that contains a valid DateTime, otherwise the called function will throw an exception.
        /// </remarks>
        internal static string FormatDateResult(string date)
        {
            string returnVal;
            try
            {
                if (!string.IsNullOrEmpty(date))
                {
                    // Convert.ToDateTime parses with the current culture, so a string in another
                    // culture's layout can throw FormatException here; the exception is traced and
                    // rethrown, not turned into an empty result.
                    returnVal = FormatDateResult(Convert.ToDateTime(date));
                    return returnVal;
                }
                // else...
                returnVal = string.Empty;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Format the specified date to text.
        /// </summary>
        /// <param name="date">
        /// A valid DateTime to be formatted.
        /// </param>
        /// <returns>
        /// A string containing the formatted date.
        /// </returns>
        internal static string FormatDateResult(DateTime date)
        {
            string returnVal;
            try
            {
                // Any culture other than French Canada gets the fixed English pattern, so an
                // English-Canada or unknown culture still prints e.g. "January 20, 2021".
                if(Localizer.IsFrenchCanada == false)
                {
                    // The pattern is fixed, but month names still come from the current thread
                    // culture, not from the pattern.
                    returnVal = date.ToString("MMMM dd, yyyy");
                    return returnVal;
                }
                // else...
                returnVal = date.ToString(Localizer.DateFormatLong);
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Misc. Formatting

        /// <summary>
        /// Invoked as auto_embed_value 
        /// from AutoStylesBO.ResolveLabelProperties 
        /// from AutoStylesBO.ResolveLabelPropertiesFromCol 
        /// from AutoStylesBO.FormatParentEtalyticsRows 
        /// from AutoStylesBO.FormatSub1EtalyticsRows.
        /// </summary>
        public static string Format(string sValue, string sFormat, string sFunName, BinderGuid binderGuid, int para = 0)
        {
            string returnVal;
            try
            {
                // A format with no "zzzz" marker is applied to the value as it stands. With the
                // marker present, the value is also followed by " and <other year>".
                if (sFormat.IndexOf("zzzz") < 0)
                {
                    returnVal = StringsHelper.Format(sValue, sFormat);
                    return returnVal;
                }
                // else...
                returnVal = FormatAndDate(sFunName, sValue, sFormat, para, binderGuid);
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private static string FormatAndDate(string sFunctionName, string thisValue, string thisText, int para, BinderGuid binderGuid)
        {
            string returnVal;
            try
            {
                // Everything before the first "zzzz" is the real format. For "yyyyzzzz" the format
                // is "yyyy", and the marker and anything after it are dropped.
                string sFormat = Strings.Left
                (
                    thisText,
                    thisText.IndexOf("zzzz")
                );
                
                thisValue = StringsHelper.Format(thisValue, sFormat);  

                // A non-zero para is folded into the function name, so "PYEDATE" with para 2
                // becomes "PYEDATE(2)". Conversion.Str puts a leading space before positive
                // numbers, which is why Trim is needed.
                if (para != 0) 
                { 
                    sFunctionName = string.Format("{0}({1})", sFunctionName, Microsoft.VisualBasic.Conversion.Str(para).Trim());
                }
                
                // This string's actual value indicates a language,
                // either English = " and " or French = " et ". 
                string and = Localizer.IsFrenchCanada ? " et " : " and ";
                // sFunc is the bare function name without its period suffix. GetOtherAndValue may
                // rewrite it by ref, but this method does not read it afterwards.
                string sFunc = PE_GlobalFunctions.Find_Before(sFunctionName, "(").Trim();
                thisValue = string.Concat
                (
                    thisValue, 
                    and, 
                    NameDateLinkEvaluator.GetOtherAndValue(binderGuid, ref sFunc, sFunctionName)
                );

                // Finished. Return this result.
                returnVal = thisValue;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
    }
}
