/*
 * Exposes a run of menu caption strings as static properties on the nested MenuItem class of
 * Localizer. Each property is a direct pass-through to one MenuCaption field, numbered 21 through
 * 49 in declaration order. Reads return the field as it stands, with no lookup, caching or
 * fallback, so callers see whatever value it holds at that moment. Setters are private, so only
 * code inside MenuItem can change a caption. Because the fields are static, any change is seen by
 * every reader in the process.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;
#pragma warning disable
namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer : ILocalizer
    {
        public static partial class MenuItem
        {
            /// <summary>
            /// Reads and writes MenuCaption21, the first field in this run. The field number climbs
            /// by one per property in declaration order, so the twenty-ninth property, SpellCheck,
            /// lands on MenuCaption49. Reordering or renaming properties does not change which
            /// field each one uses; only the field named in its accessors decides that.
            /// </summary>
            public static string SaveToEngagementBinder
            {
                get
                {
                    // Returned as-is: an unassigned or empty caption reaches the menu unchanged,
                    // since nothing here substitutes a default.
                    return MenuCaption21;
                }
                // Outside MenuItem this property is read-only. An assignment here overwrites the
                // shared static field for every later reader.
                private set
                {
                    MenuCaption21 = value;
                }
            }
            public static string Edit
            {
                get
                {
                    return MenuCaption22;
                }
                private set
                {
                    MenuCaption22 = value;
                }
            }
            /// <summary>
            /// Backed by MenuCaption23, a field separate from Edit's MenuCaption22, so setting one
            /// caption never changes the other.
            /// </summary>
            public static string EditFrench
            {
                get
                {
                    return MenuCaption23;
                }
                private set
                {
                    MenuCaption23 = value;
                }
            }
            public static string View
            {
                get
                {
                    return MenuCaption24;
                }
                private set
                {
                    MenuCaption24 = value;
                }
            }
            public static string Engagement
            {
                get
                {
                    return MenuCaption25;
                }
                private set
                {
                    MenuCaption25 = value;
                }
            }
            /// <summary>
            /// CopyTbLink, PasteTbLink, InsertTbLink and DrillDownTbLink use four consecutive
            /// fields, MenuCaption26 to MenuCaption29, and each can be set on its own.
            /// </summary>
            public static string CopyTbLink
            {
                get
                {
                    return MenuCaption26;
                }
                private set
                {
                    MenuCaption26 = value;
                }
            }
            public static string PasteTbLink
            {
                get
                {
                    return MenuCaption27;
                }
                private set
                {
                    MenuCaption27 = value;
                }
            }
            public static string InsertTbLink
            {
                get
                {
                    return MenuCaption28;
                }
                private set
                {
                    MenuCaption28 = value;
                }
            }
            public static string DrillDownTbLink
            {
                get
                {
                    return MenuCaption29;
                }
                private set
                {
                    MenuCaption29 = value;
                }
            }
            /// <summary>
            /// Backed by MenuCaption30, a field distinct from PasteTbLink's MenuCaption27, so the
            /// two paste captions are stored and read independently.
            /// </summary>
            public static string PasteTbImport
            {
                get
                {
                    return MenuCaption30;
                }
                private set
                {
                    MenuCaption30 = value;
                }
            }
            public static string AccountGroupings
            {
                get
                {
                    return MenuCaption31;
                }
                private set
                {
                    MenuCaption31 = value;
                }
            }
            public static string TbColumnSetup
            {
                get
                {
                    return MenuCaption32;
                }
                private set
                {
                    MenuCaption32 = value;
                }
            }
            /// <summary>
            /// CreateReport (MenuCaption33) and CreateTbReport (MenuCaption34) read different
            /// fields, so their captions can differ even though both are read the same way.
            /// </summary>
            public static string CreateReport
            {
                get
                {
                    return MenuCaption33;
                }
                private set
                {
                    MenuCaption33 = value;
                }
            }
            public static string CreateTbReport
            {
                get
                {
                    return MenuCaption34;
                }
                private set
                {
                    MenuCaption34 = value;
                }
            }
            public static string CreateLeadSheet
            {
                get
                {
                    return MenuCaption35;
                }
                private set
                {
                    MenuCaption35 = value;
                }
            }
            /// <summary>
            /// JournalEntry through WriteupDetailReport occupy ten consecutive fields,
            /// MenuCaption36 to MenuCaption45, with no gaps or shared fields.
            /// </summary>
            public static string JournalEntry
            {
                get
                {
                    return MenuCaption36;
                }
                private set
                {
                    MenuCaption36 = value;
                }
            }
            public static string AddJournalEntry
            {
                get
                {
                    return MenuCaption37;
                }
                private set
                {
                    MenuCaption37 = value;
                }
            }
            public static string AddJeWithLinks
            {
                get
                {
                    return MenuCaption38;
                }
                private set
                {
                    MenuCaption38 = value;
                }
            }
            public static string AddLinksToExistingJe
            {
                get
                {
                    return MenuCaption39;
                }
                private set
                {
                    MenuCaption39 = value;
                }
            }
            /// <summary>
            /// Backed by MenuCaption40, a field separate from Refresh's MenuCaption48, so the two
            /// refresh captions never share a value.
            /// </summary>
            public static string RefreshAllJeLinks
            {
                get
                {
                    return MenuCaption40;
                }
                private set
                {
                    MenuCaption40 = value;
                }
            }
            public static string JournalEntrySummary
            {
                get
                {
                    return MenuCaption41;
                }
                private set
                {
                    MenuCaption41 = value;
                }
            }
            public static string CreateJournalEntryReport
            {
                get
                {
                    return MenuCaption42;
                }
                private set
                {
                    MenuCaption42 = value;
                }
            }
            public static string WriteupJournalEntry
            {
                get
                {
                    return MenuCaption43;
                }
                private set
                {
                    MenuCaption43 = value;
                }
            }
            public static string CreateWriteupReport
            {
                get
                {
                    return MenuCaption44;
                }
                private set
                {
                    MenuCaption44 = value;
                }
            }
            public static string WriteupDetailReport
            {
                get
                {
                    return MenuCaption45;
                }
                private set
                {
                    MenuCaption45 = value;
                }
            }
            /// <summary>
            /// GlCurrentReport and GlYtdReport read MenuCaption46 and MenuCaption47, one field
            /// each.
            /// </summary>
            public static string GlCurrentReport
            {
                get
                {
                    return MenuCaption46;
                }
                private set
                {
                    MenuCaption46 = value;
                }
            }
            public static string GlYtdReport
            {
                get
                {
                    return MenuCaption47;
                }
                private set
                {
                    MenuCaption47 = value;
                }
            }
            public static string Refresh
            {
                get
                {
                    return MenuCaption48;
                }
                private set
                {
                    MenuCaption48 = value;
                }
            }
            /// <summary>
            /// Last property in the run. MenuCaption49 is the highest-numbered field this class
            /// reads or writes.
            /// </summary>
            public static string SpellCheck
            {
                get
                {
                    return MenuCaption49;
                }
                private set
                {
                    MenuCaption49 = value;
                }
            }
        }
    }
}
