/*
 * Maps a workpaper type string to SheetType by exact, case-sensitive match. The empty string gives
 * NONE. Any unlisted code, a lowercase code such as "jaols", or null falls back to DAOLS.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.LegacyReports.Helpers;

public static class SheetTypeHelper
{
    public static SheetType GetSheetType(string workpaperType)
    {
        switch (workpaperType)
        {
            case "JAOLS":
                return SheetType.JAOLS;
            case "WAOLS":
                return SheetType.WAOLS;
            case "SAOLS":
                return SheetType.SAOLS;
            case "UAOLS":
                return SheetType.UAOLS;
            case "DAOLS":
                return SheetType.DAOLS;
            case "SACLS":
                return SheetType.SACLS;
            case "UACLS":
                return SheetType.UACLS;
            case "DACLS":
                return SheetType.DACLS;
            case "YAOGL":
                return SheetType.YAOGL;
            case "CAOGL":
                return SheetType.CAOGL;
            case "":
                return SheetType.NONE;
            default:

                // A null argument matches no case label and also lands here.
                return SheetType.DAOLS;
        }
    }
}
