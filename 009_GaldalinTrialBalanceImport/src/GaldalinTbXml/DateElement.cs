/*
 * Reads a date element's MONTH, DAY and YEAR child texts as integers and builds a DateTime from
 * them. It also keeps a short-date string for display. Instances compare by that DateTime through
 * CompareTo, so a collection of them sorts chronologically.
 */
using Galdalin.CommonLibrary;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;

using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    using System;
    using System.Xml.Linq;

    using PostSharp.Patterns.Diagnostics;

    [NonLogged]
    public class DateElement : GaldalinTbXmlElement, IComparable
    {
        public int Month { get; private set; }
        public int Day { get; private set; }
        public int Year { get; private set; }

        public DateTime DateTime { get; private set; }
        public string ShortDateString { get; private set; }

        public DateElement( XElement element )
            : base( element )
        {
            Month = GaldalinConvert.ToInt32( SelectSingleNodeInnerText( "MONTH" ) );
            Day = GaldalinConvert.ToInt32( SelectSingleNodeInnerText( "DAY" ) );
            Year = GaldalinConvert.ToInt32( SelectSingleNodeInnerText( "YEAR" ) );

            DateTime = ParseDate( Month, Day, Year );
            // The short date is reformatted with the localizer's short date pattern; ToString
            // returns this string.
            ShortDateString = StringsHelper.Format( DateTime.ToShortDateString(), Localizer.DateFormatShort );
        }

        public int CompareTo(object obj)
        {
            // A non-DateElement argument throws InvalidCastException on this cast. A null argument
            // fails on the next line's member access.
            var date = ( DateElement )obj;
            return DateTime.CompareTo( date.DateTime );
        }

        /// <summary>
        /// Builds a text date and leaves parsing to DateTime.Parse, which throws FormatException if
        /// the text does not parse. Under French-Canada the string is numeric, so month 3, day 15,
        /// year 2021 gives "3/15/2021". Otherwise the month name comes from
        /// DateFunctions.GetEnglishMonth, followed by dash-separated day and year.
        /// </summary>
        static DateTime ParseDate(int month, int day, int year)
        {
            // french-canada seems to have a specific bug with this as normally it will only allow
            // numbers to be passed but a month name still works with english-us
            string dateString = Localizer.IsFrenchCanada
                ? month + "/" + day + "/" + year
                : DateFunctions.GetEnglishMonth(month) + "-" + day + "-" + year;

            return DateTime.Parse(dateString);
        }

        public override string ToString()
        {
            return ShortDateString;
        }
    }
}
