/*
 * Turns a bound byte count into WPF tooltip text by putting the size, scaled to bytes, KB or MB
 * through integer division, into a localized message.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Melrilix.Portal.UI.Common.Resources;

namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    class ToolTipConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs a boxed long here, so an int or null source value makes this cast
            // throw.
            long fileSize = (long)value;
            return string.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_VCTransferred,GetFileSizeUnit(fileSize, true));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This converter only supports one-way binding.
            throw new NotImplementedException();
        }

        /// <summary>
        /// To get a string of file size with bytes/KB/MB
        /// </summary>
        /// <param name="fileSize">file size in bytes</param>
        private string GetFileSizeUnit(long fileSize, bool includeFileSizeInResult)
        {
            string fileSizeUnitString = UIResource.SDKCore_Msg_VCbytes;

            // Integer division with a strict greater-than means the unit changes only from 2048
            // upward: 2047 stays 2047 bytes, 2048 becomes 2 KB, and 3000 is truncated to 2 KB.
            if (fileSize / 1024 > 1)
            {
                fileSizeUnitString = UIResource.SDKCore_Msg_VCKB;
                fileSize = fileSize / 1024;

                if (fileSize / 1024 > 1)
                {
                    fileSizeUnitString = UIResource.SDKCore_Msg_VCMB;
                    fileSize = fileSize / 1024;
                }
            }

            if (includeFileSizeInResult)
            {
                fileSizeUnitString = fileSize.ToString(CultureInfo.CurrentCulture) + " " + fileSizeUnitString;
            }

            return fileSizeUnitString;
        }
    }
}
