/*
 * Picks the icon image for a workpaper from its type. The file extension is used only for two
 * types and for types the switch does not list. Pre60 variants share the icon of their current
 * counterpart. Unlisted types fall back first to the icon FileExtensionHelper finds for the
 * extension, then to a generic unknown icon.
 */
using System;
using System.Drawing;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Helpers.Resources;

namespace Galdalin.Engagement.UI.Helpers
{
    public static class IconHelper
    {
        public static Image GetImage(WorkpaperType workpaperType, string fileExtension)
        {
            switch (workpaperType)
            {
                case WorkpaperType.Manual:
                    return Icons.ImageManualWorkpaper;

                case WorkpaperType.StandardTrialBalance:
                // Pre60 variants return the same image as the current trial balance type, so the
                // icon does not distinguish the two.
                case WorkpaperType.StandardTrialBalancePre60:
                    return Icons.ImageStandardTrialBalanceWorkpaper;

                case WorkpaperType.ConsolidatedTrialBalance:
                case WorkpaperType.ConsolidatedTrialBalancePre60:
                    return Icons.ImageConsolidatedTrialBalanceWorkpaper;

                case WorkpaperType.FundTrialBalance:
                case WorkpaperType.FundTrialBalancePre60:
                    return Icons.ImageFundTrialBalanceWorkpaper;

                case WorkpaperType.WriteupTrialBalance:
                case WorkpaperType.WritupTrialBalaancePre60:
                    return Icons.ImageWriteUpTrialBalanceWorkpaper;

                case WorkpaperType.JournalEntryReport:
                    return Icons.ImageJournalEntryReportWorkpaper;

                case WorkpaperType.TrialBalanceReport:
                    return Icons.ImageTrialBalanceReportWorkpaper;

                case WorkpaperType.WriteupReport:
                    return Icons.ImageWriteUpTrialBalanceReportWorkpaper;

                case WorkpaperType.ConolidatedReport:
                    return Icons.ImageConsolidatedReportWorkpaper;

                case WorkpaperType.Rivkin:
                    return Icons.ImageMillerWorkpaper;

                case WorkpaperType.McGladrey:
                    return Icons.ImageMcgladreyWorkpaper;

                case WorkpaperType.PlaceHolder:
                    return Icons.ImagePlaceHolderWorkpaper;

                case WorkpaperType.TorreZa:
                    // The extension is compared without a leading dot. Only "xls" counts here,
                    // ignoring case, so "XLS" gives the Excel icon while "xlsx" or null gives the
                    // Word icon.
                    if (string.Compare(fileExtension, "xls", StringComparison.CurrentCultureIgnoreCase) != 0)
                        return Icons.ImageWordTorreZaWorkpaper;
                    return Icons.ImageExcelTorreZaWorkpaper;

                case WorkpaperType.KnowledgeCoach:
                    // Both "xls" and "xlsx" give the Excel icon. Any other extension, including
                    // null, gives the Word icon.
                    if ((string.Compare(fileExtension, "xls", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(fileExtension, "xlsx", StringComparison.CurrentCultureIgnoreCase) != 0))
                        return Icons.ImageWordKnowledgeCoachWorkpaper;
                    return Icons.ImageExcelKnowledgeCoachWorkpaper;

                default:
                    // A placeholder file name is built from the extension, so "pdf" becomes
                    // "foo.pdf". If GetIcon returns null, ToBitmap is skipped and the
                    // unknown-workpaper image is returned.
                    return FileExtensionHelper.GetIcon("foo." + fileExtension)?.ToBitmap() ?? Icons.ImageUnknownWorkpaper;
            }
        }
    }
}
