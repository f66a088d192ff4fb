// The workbook property reads and writes of 037's InteropCDPHelper, which the trial balance properties dialog calls on
// the workbook itself; 037 declares them as plain static methods (as 103's and 085's Gaps do for their own callers).
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.UI
{
    internal static class InteropCDPExtensions
    {
        internal static bool GetCdpAsBool(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, bool defaultValue = false)
            => InteropCDPHelper.GetCdpAsBool(workbook, propertyName, defaultValue);

        internal static void SetCdp(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, bool value)
            => InteropCDPHelper.SetCdp(workbook, propertyName, value);
    }
}
