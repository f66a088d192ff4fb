/*
 * Holds localized display strings for menu items and tooltips as static properties nested in
 * Localizer, grouped by kind into MenuItem and Tooltip. Callers read the strings directly, and the
 * private setters let only code in the owning nested class assign them. Tooltip fills its
 * properties once, in its static constructor, by calling GetTooltipText with a numeric key for
 * each property.
 */
using Galdalin.CommonLibrary.Localization;

namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer : ILocalizer
    {
        // MenuItems
        public static partial class MenuItem
        {
            /// <summary>
            /// Menu captions can be read anywhere but assigned only from code inside MenuItem, and
            /// each holds null until that code sets it.
            /// </summary>
            public static string BinderReportReleaseDate { get; private set; }
            public static string FensatiaHelp { get; private set; }
            public static string Frozen { get; private set; }
            public static string AccountGroup { get; private set; }
            public static string EngagementHelp { get; private set; }
            public static string FreezeLink { get; private set; }
            public static string UnfreezeLink { get; private set; }
            public static string RefreshMenu { get; private set; }
            public static string InsertMillerFootnote { get; private set; }
            public static string Save { get; private set; }
            public static string SaveFrench { get; private set; }
            public static string Addin { get; private set; }
            public static string CopyQuickBooksToClipBoard { get; private set; }
        }

        // Tooltips
        public static partial class Tooltip
        {
            /// <summary>
            /// Each tooltip string is assigned by the static constructor below and is read-only to
            /// callers outside Tooltip.
            /// </summary>
            public static string Refresh { get; private set; }
            public static string PasteTbLink { get; private set; }
            public static string InsertTbLink { get; private set; }
            public static string DrillDownTbLink { get; private set; }
            public static string JeSummary { get; private set; }
            public static string AccountGroupings { get; private set; }
            public static string TBColumnSetup { get; private set; }
            public static string WriteUpJournalEntry { get; private set; }
            public static string Consolidate { get; private set; }
            public static string TickmarkToolbar { get; private set; }

            /// <summary>
            /// The runtime runs this once, before the first read of any Tooltip property, so
            /// callers get filled values without an explicit initialization call. If GetTooltipText
            /// throws here, every later access to Tooltip fails with TypeInitializationException.
            /// </summary>
            static Tooltip()
            {
                // Keys are not assigned in ascending order (for example, 47 and 51 come after 87),
                // so a property's key cannot be inferred from its position in this list.
                Refresh = GetTooltipText(46);
                PasteTbLink = GetTooltipText(48);
                InsertTbLink = GetTooltipText(49);
                DrillDownTbLink = GetTooltipText(50);
                JeSummary = GetTooltipText(52);
                AccountGroupings = GetTooltipText(53);
                TBColumnSetup = GetTooltipText(54);
                WriteUpJournalEntry = GetTooltipText(57);
                Consolidate = GetTooltipText(58);
                TickmarkToolbar = GetTooltipText(59);
                InsertWPReference = GetTooltipText(60);
                OpenWPReference = GetTooltipText(61);
                FreezeEngagementLinks = GetTooltipText(62);
                UnfreezeEngagementLinks = GetTooltipText(63);
                CreateWorkpaperNote = GetTooltipText(64);
                InsertMillerFootnote = GetTooltipText(87);
                CopyTBLink = GetTooltipText(47);
                CreateTBReport = GetTooltipText(51);
                PasteTBImport = GetTooltipText(55);
                TBEditMode = GetTooltipText(56);
                Quiklink = GetTooltipText(65);
                NameFunctions = GetTooltipText(88);
                DateFunctions = GetTooltipText(89);
                PasteTBImportFund = GetTooltipText(90);
            }
        }
    }
}
