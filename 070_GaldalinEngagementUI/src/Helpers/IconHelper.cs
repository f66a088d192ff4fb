using System;
using System.Drawing;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Helpers.Resources;

namespace Galdalin.Engagement.UI.Helpers
{
    /// <summary>
    /// Maps a workpaper type to the icon shown for it.
    /// </summary>
    public static class IconHelper
    {
        public static Image GetImage(WorkpaperType workpaperType, string fileExtension)
        {
            switch (workpaperType)
            {
                case WorkpaperType.ManualWorkpaper:
                    return Icons.ImageManualWorkpaper;

                // Historical variants share the icon of their current counterpart.
                case WorkpaperType.StandardTrialBalanceWorkpaper:
                case WorkpaperType.HistoricalStandardTrialBalanceWorkpaper:
                    return Icons.ImageStandardTrialBalanceWorkpaper;

                case WorkpaperType.ConsolidatedTrialBalanceWorkpaper:
                case WorkpaperType.HistoricalConsolidatedTrialBalanceWorkpaper:
                    return Icons.ImageConsolidatedTrialBalanceWorkpaper;

                case WorkpaperType.FundTrialBalanceWorkpaper:
                case WorkpaperType.HistoricalFundTrialBalanceWorkpaper:
                    return Icons.ImageFundTrialBalanceWorkpaper;

                case WorkpaperType.WriteUpTrialBalanceWorkpaper:
                case WorkpaperType.HistoricalWriteUpTrialBalanceWorkpaper:
                    return Icons.ImageWriteUpTrialBalanceWorkpaper;

                case WorkpaperType.JournalEntryReportWorkpaper:
                    return Icons.ImageJournalEntryReportWorkpaper;

                case WorkpaperType.TrialBalanceReportWorkpaper:
                    return Icons.ImageTrialBalanceReportWorkpaper;

                case WorkpaperType.WriteUpTrialBalanceReportWorkpaper:
                    return Icons.ImageWriteUpTrialBalanceReportWorkpaper;

                case WorkpaperType.ConsolidatedReportWorkpaper:
                    return Icons.ImageConsolidatedReportWorkpaper;

                // This type uses the image resource whose name differs from the enum member.
                case WorkpaperType.RivkinWorkpaper:
                    return Icons.ImageMillerWorkpaper;

                case WorkpaperType.McgladreyWorkpaper:
                    return Icons.ImageMcgladreyWorkpaper;

                case WorkpaperType.PlaceholderWorkpaper:
                    return Icons.ImagePlaceHolderWorkpaper;

                case WorkpaperType.TorreZaWorkpaper:
                    // Only "xls" counts as Excel here, so "xlsx" and every other extension get the
                    // Word icon; the comparison ignores case under the current culture.
                    if (string.Compare(fileExtension, "xls", StringComparison.CurrentCultureIgnoreCase) != 0)
                        return Icons.ImageWordTorreZaWorkpaper;
                    return Icons.ImageExcelTorreZaWorkpaper;

                case WorkpaperType.KnowledgeCoachWorkpaper:
                    // Both "xls" and "xlsx" count as Excel here; anything else, including an empty
                    // or null extension, gets the Word icon.
                    if ((string.Compare(fileExtension, "xls", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(fileExtension, "xlsx", StringComparison.CurrentCultureIgnoreCase) != 0))
                        return Icons.ImageWordKnowledgeCoachWorkpaper;
                    return Icons.ImageExcelKnowledgeCoachWorkpaper;

                default:
                    // A dummy file name carries the extension so the lookup uses only the
                    // extension; if no icon is found, the unknown-workpaper image is returned.
                    return FileExtensionHelper.GetIcon("foo." + fileExtension)?.ToBitmap() ?? Icons.ImageUnknownWorkpaper;
            }
        }
    }
}
