/*
 * Reads one period element of the trial balance XML into typed values, all in the constructor: the
 * id attribute, a known period type matched by its text, the period number, start and end dates,
 * the id's first four characters as the year, and a display description. YearIndex and
 * PeriodDescription can still be set afterwards.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using UpgradeHelpers.VB6.Utils;
using Galdalin.TrialBalance.Infrastructure;
using System.Diagnostics; using PostSharp.Aspects;
using Galdalin.TrialBalance.Import.Common;
using PeriodTypeInfo = Galdalin.TrialBalance.Import.Common.PeriodTypeInfo;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
public class PeriodElement : GaldalinTbXmlElement
{
    const string PeriodIdAttribute = "PERIODID";
    const string PeriodTypeElement = "PERIOD_TYPE";
    const string PeriodNumberElement = "PERIOD_NUMBER";
    const string StartDateElement = "START_DATE";
    const string EndDateElement = "END_DATE";

    public PeriodElement(XElement element) : base(element)
    {
        PeriodId = Attribute(PeriodIdAttribute).Value;
        // First throws InvalidOperationException when no known period type matches the PERIOD_TYPE
        // text.
        PeriodTypeInfo = PeriodTypeInfo.PeriodTypes
            .First(p => p.GaldalinTbXml == SelectSingleNodeInnerText(PeriodTypeElement));
        // Convert.ToInt32 throws FormatException when the period number is not an integer.
        PeriodWithinYear = Convert.ToInt32(SelectSingleNodeInnerText(PeriodNumberElement));
        StartDate = new DateElement(SelectSingleNode(StartDateElement));
        EndDate = new DateElement(SelectSingleNode(EndDateElement));
        // Substring throws if the id is shorter than four characters.
        YearString = PeriodId.Substring(0, 4);
        PeriodDescription =
            FormatPeriodDescription(PeriodTypeInfo, StartDate.DateTime, EndDate.DateTime);
    }

    public string PeriodId { get; private set; }

    public PeriodTypeInfo PeriodTypeInfo { get; private set; }

    public int PeriodWithinYear { get; private set; }

    public DateElement StartDate { get; private set; }

    public DateElement EndDate { get; private set; }

    public string YearString { get; private set; }

    public int YearIndex { get; set; }

    public string PeriodDescription { get; set; }

    static string FormatPeriodDescription(PeriodTypeInfo periodType, DateTime startDate, DateTime endDate)
    {
        // The two dates are separated by two spaces.
        return string.Format("{0} Begin: {1}  End: {2}", periodType.ComboBoxText,
            StringsHelper.Format(startDate.ToShortDateString(), Localizer.DateFormatShort),
            StringsHelper.Format(endDate.ToShortDateString(), Localizer.DateFormatShort));
    }

    internal static bool IsPeriodTypeCompatible(
        PeriodTypeInfo periodTypeInfo, IEnumerable<PeriodElement> periods,
        IList<JournalEntryElement> journalEntries)
    {
        // No periods gives false; periods with no journal entries give true; otherwise any entry
        // whose PeriodId contains the type's qualifier is enough.
        return periods.Any() && (!journalEntries.Any()
            || journalEntries.Select(je => je.PeriodId).Any(p => p.Contains(periodTypeInfo.PeriodIdQualifier)));
    }

    public override string ToString() => PeriodId;
}
}
