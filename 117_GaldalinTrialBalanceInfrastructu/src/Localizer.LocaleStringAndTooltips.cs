/*
 * Holds culture name constants and the static tooltip texts of Localizer. Each Tooltip property
 * reads and writes a same-named lower-camel static field of the partial Tooltip class. Because the
 * fields are static, every caller in the process sees the same text. Because the setters are
 * private, only code inside Tooltip can assign them.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer : ILocalizer
    {
        public static class LocaleString
        {
            /// <summary>
            /// Culture names in language-region form; these three constants cover English cultures
            /// only, while French Canada is tested through Localizer.IsFrenchCanada in
            /// DateFunctions.
            /// </summary>
            public const string EnglishAustralia = "en-AU";
            public const string EnglishCanada = "en-CA";
            public const string EnglishUS = "en-US";
        }

        public static partial class Tooltip
        {
            /// <summary>
            /// A property holds null until code inside Tooltip assigns its field, so callers that
            /// read a tooltip earlier get no text.
            /// </summary>
            public static string InsertWPReference
            {
                get { return insertWPReference; }
                private set { insertWPReference = value; }
            }

            public static string OpenWPReference
            {
                get { return openWPReference; }
                private set { openWPReference = value; }
            }

            public static string FreezeEngagementLinks
            {
                get { return freezeEngagementLinks; }
                private set { freezeEngagementLinks = value; }
            }

            public static string UnfreezeEngagementLinks
            {
                get { return unfreezeEngagementLinks; }
                private set { unfreezeEngagementLinks = value; }
            }

            public static string CreateWorkpaperNote
            {
                get { return createWorkpaperNote; }
                private set { createWorkpaperNote = value; }
            }

            public static string InsertMillerFootnote
            {
                get { return insertMillerFootnote; }
                private set { insertMillerFootnote = value; }
            }

            public static string CopyTBLink
            {
                get { return copyTBLink; }
                private set { copyTBLink = value; }
            }

            public static string CreateTBReport
            {
                get { return createTBReport; }
                private set { createTBReport = value; }
            }

            public static string PasteTBImport
            {
                get { return pasteTBImport; }
                private set { pasteTBImport = value; }
            }

            public static string TBEditMode
            {
                get { return tbEditMode; }
                private set { tbEditMode = value; }
            }

            public static string Quiklink
            {
                get { return quiklink; }
                private set { quiklink = value; }
            }

            public static string NameFunctions
            {
                get { return nameFunctions; }
                private set { nameFunctions = value; }
            }

            /// <summary>
            /// Inside Tooltip this property name hides the DateFunctions class of the same
            /// namespace, so code placed here must qualify the class name to reach its static
            /// methods.
            /// </summary>
            public static string DateFunctions
            {
                get { return dateFunctions; }
                private set { dateFunctions = value; }
            }

            /// <summary>
            /// Separate text from PasteTBImport, so the two paste actions can carry different
            /// tooltips.
            /// </summary>
            public static string PasteTBImportFund
            {
                get { return pasteTBImportFund; }
                private set { pasteTBImportFund = value; }
            }
        }
    }
}
