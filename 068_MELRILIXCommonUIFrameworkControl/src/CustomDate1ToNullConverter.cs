using System;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The custom converter class to convert CustomDate1Property
    /// </summary>
    public class CustomDate1ToNullConverter : IValueConverter
    {
        /// <summary>
        /// custom date defined purely for Display purposes
        /// </summary>
        private static DateTime CustomDate = new DateTime(1900, 1, 1, 12, 0, 0);

        /// <summary>
        /// The Convert method to convert the CustomDate1 (1900-01-01) into null so that the
        /// watermark will be visible.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Equality includes the time, so only 1900-01-01 at exactly 12:00 is hidden; midnight
            // on that date is still shown.
            if (value is DateTime && DateTime.Equals((DateTime)value, CustomDate))
                return null;
            // Every other value, including null and non-dates, passes through unchanged.
            return value;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a two-way binding that writes back will throw.
            throw new NotSupportedException();
        }
    }
}
