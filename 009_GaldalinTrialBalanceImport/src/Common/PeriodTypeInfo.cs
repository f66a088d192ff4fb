/*
 * Describes the four supported reporting periods (annual, semiannual, quarterly, monthly), each as
 * one shared immutable instance carrying its display texts, period count, array size and
 * formatters. A static constructor builds all four instances and then collects them in
 * PeriodTypes, so every static member is filled before any caller can read it. Get maps a
 * PeriodType enum value onto one of these instances.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Import.Common
{
    public class PeriodTypeInfo
    {
        /// <summary>
        /// Holds the four instances in the order Annual, Semiannual, Quarterly, Monthly. Get
        /// searches it in that order.
        /// </summary>
        public static readonly List<PeriodTypeInfo> PeriodTypes;
        public static PeriodTypeInfo Annual { get; private set; }
        public static PeriodTypeInfo Semiannual { get; private set; }
        public static PeriodTypeInfo Quarterly { get; private set; }
        public static PeriodTypeInfo Monthly { get; private set; }
        public string AutoAppText { get; private set; }
        public int BalanceArraySize { get; private set; }
        public string SyvofenText { get; private set; }
        public string ComboBoxText { get; private set; }
        /// <summary>
        /// Takes a year string and a period number within the year, and joins the year, the period
        /// qualifier and the number. Annual is the exception and omits the number.
        /// </summary>
        public Func<string, int, string> FormatPeriodId { get; private set; }
        public Func<int, string> FormatPeriodTag { get; private set; }
        public string LongName { get; private set; }
        public string PeriodAbrv { get; private set; }
        public string PeriodIdQualifier { get; private set; }
        public int PeriodsPerYear { get; private set; }
        public PeriodType PeriodType { get; private set; }
        /// <summary>
        /// Returns the same text as LongName, for example "Quarterly".
        /// </summary>
        public string GaldalinTbXml { get { return LongName; } }
        public string Prefix { get; private set; }


        /// <summary>
        /// Returns the instance whose PeriodType matches. When no instance matches, FirstOrDefault
        /// yields null and the ?? operator falls back to Annual, so the method never returns null.
        /// </summary>
        public static PeriodTypeInfo Get(PeriodType periodType)
        {
            return PeriodTypes.Where(pt => pt.PeriodType == periodType).FirstOrDefault() ?? Annual;
        }
        static PeriodTypeInfo()
        {
            // The formatter lambdas read Annual.Prefix and the other static properties when they
            // are called, not when they are built. By then the constructor has finished assigning
            // them. The Annual lambdas ignore their int argument, so FormatPeriodTag(3) returns
            // "A".
            Annual = new PeriodTypeInfo
            {   PeriodType = PeriodType.Annual,
                LongName = "Annual",
                PeriodIdQualifier = "Ann",
                PeriodAbrv = "Ann",
                Prefix = "A",
                ComboBoxText = "Annually",
                AutoAppText = "Annually",
                SyvofenText = "Annual",
                PeriodsPerYear = 1,
                BalanceArraySize = 37,

                FormatPeriodTag = (i) => Annual.Prefix,
                FormatPeriodId = (yr, periodWithinYear) => string.Format("{0}{1}", yr, "Ann")
            };
            Semiannual = new PeriodTypeInfo
            {   PeriodType = PeriodType.Semiannual,
                LongName = "Semiannual",
                PeriodIdQualifier = "Half",
                PeriodAbrv = "Semi",
                Prefix = "S",
                ComboBoxText = "Semi-Annually",
                AutoAppText = "Semi-annually",
                SyvofenText = "Semi-Annual",
                PeriodsPerYear = 2,
                BalanceArraySize = 51,
                
                FormatPeriodTag = (i) => Semiannual.Prefix + i.ToString(),
                FormatPeriodId = (yr, periodWithinYear) => string.Format("{0}{1}{2}", yr, "Half", periodWithinYear)
            };
            // Worked example: FormatPeriodTag(2) returns "Q2", and FormatPeriodId("FY", 3) returns
            // "FYQr3".
            Quarterly = new PeriodTypeInfo
            {   PeriodType = PeriodType.Quarterly,
                LongName = "Quarterly",
                PeriodIdQualifier = "Qr",
                PeriodAbrv = "Qtr",
                Prefix = "Q",
                ComboBoxText = "Quarterly",
                AutoAppText = "Quarterly",
                SyvofenText = "Quarterly",
                PeriodsPerYear = 4,
                BalanceArraySize = 101,
                
                FormatPeriodTag = (i) => Quarterly.Prefix + i.ToString(),
                FormatPeriodId = (yr, periodWithinYear) => string.Format("{0}{1}{2}", yr, "Qr", periodWithinYear)
            };
            // Here PeriodIdQualifier and PeriodAbrv are both "Mo", so FormatPeriodId("X", 11)
            // returns "XMo11".
            Monthly = new PeriodTypeInfo
            {   PeriodType = PeriodType.Monthly,
                LongName = "Monthly",
                PeriodIdQualifier = "Mo",
                PeriodAbrv = "Mo",
                Prefix = "M",
                ComboBoxText = "Monthly",
                AutoAppText = "Monthly",
                SyvofenText = "Monthly",
                PeriodsPerYear = 12,
                BalanceArraySize = 401,
                
                FormatPeriodTag = (i) => Monthly.Prefix + i.ToString(),
                FormatPeriodId = (yr, periodWithinYear) => string.Format("{0}{1}{2}", yr, "Mo", periodWithinYear)

            };
            // This list is assigned last, after all four properties are set, so it never holds a
            // null entry.
            PeriodTypes = new List<PeriodTypeInfo> { Annual, Semiannual, Quarterly, Monthly };
        }
    }
}
