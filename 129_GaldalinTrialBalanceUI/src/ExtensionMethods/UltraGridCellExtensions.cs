/*
 * Reads an Infragistics grid cell's display text or underlying value as a trimmed string,
 * returning null rather than throwing when the cell or the value read is null.
 */
using Infragistics.Win.UltraWinGrid;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI.ExtensionMethods
{
    [ExceptionHandler]
    public static class UltraGridCellExtensions
    {
        public static string TrimmedText(this UltraGridCell cell)
        {
            if (cell == null)
                return null;

            if (cell.Text == null)
                return null;

            return cell.Text.Trim();
        }

        public static string TrimmedValue(this UltraGridCell cell)
        {
            if (cell == null)
                return null;

            if (cell.Value == null)
                return null;

            // Non-string values such as numbers or dates are formatted by Convert.ToString before
            // trimming.
            return System.Convert.ToString(cell.Value).Trim();
        }
    }
}
