/*
 * Turns a bound item into a bool for the UI: true only for an IBindableItemSmallLists whose
 * IsMetaDataItem is set, and false for null or any other value. Conversion back is not supported
 * and throws.
 */
using System;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    [ValueConversion(typeof(IBindableItemSmallLists), typeof(bool))]
    public class StateSettingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is IBindableItemSmallLists)
            {
                return (value as IBindableItemSmallLists).IsMetaDataItem;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
