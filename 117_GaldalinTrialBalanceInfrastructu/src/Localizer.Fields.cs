// The backing fields of Localizer's caption properties: MenuItem's MenuCaption21..MenuCaption78 (read and written by
// the properties of Localizer.MenuItemTbLinksAndJournalEntries.cs and Localizer.MenuItemWorkpapersAndTickmarks.cs) and Tooltip's fields (read and written by the properties of
// Localizer.LocaleStringAndTooltips.cs); declared nowhere in the tree.
namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer
    {
        public static partial class MenuItem
        {
            private static string MenuCaption21, MenuCaption22, MenuCaption23, MenuCaption24, MenuCaption25,
                MenuCaption26, MenuCaption27, MenuCaption28, MenuCaption29, MenuCaption30, MenuCaption31,
                MenuCaption32, MenuCaption33, MenuCaption34, MenuCaption35, MenuCaption36, MenuCaption37,
                MenuCaption38, MenuCaption39, MenuCaption40, MenuCaption41, MenuCaption42, MenuCaption43,
                MenuCaption44, MenuCaption45, MenuCaption46, MenuCaption47, MenuCaption48, MenuCaption49,
                MenuCaption50, MenuCaption51, MenuCaption52, MenuCaption53, MenuCaption54, MenuCaption55,
                MenuCaption56, MenuCaption57, MenuCaption58, MenuCaption59, MenuCaption60, MenuCaption61,
                MenuCaption62, MenuCaption63, MenuCaption64, MenuCaption65, MenuCaption66, MenuCaption67,
                MenuCaption68, MenuCaption69, MenuCaption70, MenuCaption71, MenuCaption72, MenuCaption73,
                MenuCaption74, MenuCaption75, MenuCaption76, MenuCaption77, MenuCaption78;
        }

        public static partial class Tooltip
        {
            private static string insertWPReference, openWPReference, freezeEngagementLinks, unfreezeEngagementLinks,
                createWorkpaperNote, insertMillerFootnote, copyTBLink, createTBReport, pasteTBImport, tbEditMode,
                quiklink, nameFunctions, dateFunctions, pasteTBImportFund;
        }
    }
}
