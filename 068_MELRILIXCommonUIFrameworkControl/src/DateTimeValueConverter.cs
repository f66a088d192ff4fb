using System;
using System.Globalization;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom converter to convert the date in the short date pattern of the given culture
    /// </summary>
    public sealed class DateTimeValueConverter : IValueConverter
    {
        /// <summary>
        /// IsYearEnd used as parameter value when the FinDateControl is being used
        /// to enter year end date; used as ConveterParameter.
        /// </summary>
        public const string ISYEAREND_PARAMETER_STRING = "IsYearEnd";

        /// <summary>
        /// Convert the DateTime to the short date pattern of the given culture.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>returns the DateTime string</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both a null culture and a culture without date formatting data are rejected before
            // any formatting.
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            DateTimeFormatInfo targetDateFormat = culture.DateTimeFormat;
            if (targetDateFormat == null)
            {
                throw new ArgumentNullException("culture.DateTimeFormat");
            }


            // Anything other than a DateTime, including null, shows as an empty string.
            if (value != null && value is DateTime)
            {
                // Only the date part is shown, so any time of day is dropped from the display.
                return ((DateTime)value).ToString(targetDateFormat.ShortDatePattern, targetDateFormat);
            }
            return string.Empty;
        }

        /// <summary>
        /// Convert back the text to a DateTime using the given culture
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>The parsed DateTime, or null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string sText = string.Empty;
            string strDateTimeValue = string.Empty;

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            // Null, empty or non-string input skips parsing and yields null.
            if (value is string && !string.IsNullOrEmpty(value as string))
            {
                strDateTimeValue = value as string;
                DateTime dtTemp;

                // If MonthYear end text box.
                if (parameter is string && (parameter as string) == ISYEAREND_PARAMETER_STRING)
                {
                    sText = strDateTimeValue;
                    // Text shorter than the short date pattern that still holds a separator is
                    // taken to lack its year, for example "29/02" against "dd/MM/yyyy".
                    if ((sText.Length < culture.DateTimeFormat.ShortDatePattern.ToString().Length) && (sText.Contains(culture.DateTimeFormat.DateSeparator)))
                    {
                        // A leap year is appended so that a 29 February entry still parses; in
                        // 2023 the previous leap year is used, giving "29/02/2020".
                        if (DateTime.IsLeapYear(DateTime.Now.Year))
                            sText = sText + culture.DateTimeFormat.DateSeparator + DateTime.Now.Year;
                        else
                        {
                            // Utility.GetPreviousLeapYear is given the current date only when the
                            // current year is not a leap year.
                            DateTime LeapYear = Utility.GetPreviousLeapYear(DateTime.Now);
                            sText = sText + culture.DateTimeFormat.DateSeparator + LeapYear.Year;
                        }
                        // The year is added with the supplied culture's separator and parsed with
                        // the same culture.
                        if (DateTime.TryParse(sText, culture.DateTimeFormat, DateTimeStyles.None, out dtTemp))
                        {
                            return dtTemp;
                        }
                    }
                }

                // Runs when year-end handling did not apply or its parse failed, so full dates are
                // accepted in either mode.
                if (DateTime.TryParse(strDateTimeValue, culture.DateTimeFormat, DateTimeStyles.None, out dtTemp))
                {
                    return dtTemp;
                }

                // The exact patterns also accept a month name and year, such as "March 2024",
                // which gives the first day of that month.
                if (DateTime.TryParseExact(strDateTimeValue, GetAllDateTimePatterns(), culture.DateTimeFormat, DateTimeStyles.None, out dtTemp))
                {
                    return dtTemp;
                }
            }
            // Null tells the binding that the text did not parse.
            return null;
        }

        /// <summary>
        /// Returns the date patterns of the current culture supported by the control
        /// </summary>
        /// <returns>All date patterns supported by our Control</returns>
        private string[] GetAllDateTimePatterns()
        {
            // Patterns come from the current culture, while the parse itself uses the culture
            // handed to ConvertBack.
            string[] arrDateTimePatterns = { CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, "MMMM yyyy" };
            return arrDateTimePatterns;
        }
    }
}
