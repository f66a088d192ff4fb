// The workbook property reads and writes of 037's InteropCDPHelper, which 103's unclassified detail report and its
// Report refresh call on the workbook itself; 037 declares them as plain static methods (as 085's Gaps/Extensions.cs
// does for its own callers).
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
    internal static class InteropCDPExtensions
    {
        internal static bool GetWorkbookCdpAsBool(this Microsoft.Office.Interop.Excel._Workbook workbook, string name)
            => InteropCDPHelper.GetWorkbookCdpAsBool(workbook, name);

        internal static bool GetCdpAsBool(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, bool defaultValue = false)
            => InteropCDPHelper.GetCdpAsBool(workbook, propertyName, defaultValue);

        internal static string GetWorkbookCDPAsString(this Microsoft.Office.Interop.Excel._Workbook workbook, string name)
            => InteropCDPHelper.GetWorkbookCDPAsString(workbook, name);

        internal static void SetCdp(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, string value)
            => InteropCDPHelper.SetCdp(workbook, propertyName, value);
    }
}
