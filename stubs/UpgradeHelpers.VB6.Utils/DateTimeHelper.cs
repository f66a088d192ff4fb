// Stands in for UpgradeHelpers.VB6.Utils.DateTimeHelper of the VB6 upgrade helpers: ToString gives a date as VB6's
// CStr did (the short date alone at midnight, the time alone on VB6's zero day 30/12/1899, else date and time),
// which 037's publish log writes.
using System;

namespace UpgradeHelpers.VB6.Utils
{
    public static class DateTimeHelper
    {
        public static string ToString(DateTime value)
        {
            if (value.TimeOfDay == TimeSpan.Zero)
                return value.ToShortDateString();
            if (value.Date == new DateTime(1899, 12, 30))
                return value.ToLongTimeString();
            return value.ToShortDateString() + " " + value.ToLongTimeString();
        }
    }
}
