/*
 * Holds text values as static properties of the nested MenuItem class inside Localizer: client
 * identifiers, firm contact details, year and period labels, and a few report captions. Each
 * property has a private setter, so only code inside MenuItem, including its other partial
 * declarations, can assign a value; all other code can only read it. Because the properties are
 * static, there is one shared value per property, and every Localizer instance sees the same text.
 */
using Galdalin.TrialBalance.DataModel;
using System.Resources;
using UpgradeHelpers.Helpers;
using System.Windows.Forms;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer : ILocalizer
    {
        public static partial class MenuItem
        {
            /// <summary>
            /// A static string property reads as null until something assigns it, so code that
            /// reads one too early gets null instead of text.
            /// </summary>
            public static string ClientStateId { get; private set; }
            public static string ClientAternateTaxId { get; private set; }
            public static string FirmInfo { get; private set; }
            public static string FirmName { get; private set; }
            public static string FirmAddress1 { get; private set; }
            public static string FirmAddress2 { get; private set; }
            public static string FirmCity { get; private set; }
            public static string FirmState { get; private set; }
            public static string FirmZip { get; private set; }
            public static string FirmCountry { get; private set; }
            public static string FirmPhone { get; private set; }
            public static string FirmFax { get; private set; }
            public static string FirmUrl { get; private set; }
            /// <summary>
            /// The current-year and prior-year properties are separate, so each label can be
            /// changed without affecting its counterpart.
            /// </summary>
            public static string CurrentYear { get; private set; }
            public static string PriorYear { get; private set; }
            public static string CurrentYearBegin { get; private set; }
            public static string CurrentYearEnd { get; private set; }
            public static string CurrentPeriodBegin { get; private set; }
            public static string CurrentPeriodEnd { get; private set; }
            public static string PriorYearEnd { get; private set; }
            public static string PriorPeriodBegin { get; private set; }
            public static string PriorPeriodEnd { get; private set; }
            public static string PeriodSequence { get; private set; }
            public static string PriorYearEndBalance { get; private set; }
            public static string PriorPeriodBalance { get; private set; }
            public static string PriorPeriodEndDate { get; private set; }
            public static string PriorYearBalance { get; private set; }
            public static string ChangeSheetName { get; private set; }
            public static string BinderDateOfReport { get; private set; }
        }
    }
}
