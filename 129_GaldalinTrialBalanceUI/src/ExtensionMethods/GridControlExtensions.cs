/*
 * Returns a grid control's main view when it is a GridView; a null grid, or a main view of any
 * other type, yields null.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI.ExtensionMethods
{
    [ExceptionHandler]
    public static class GridControlExtensions
    {
        public static GridView MainGridView(this GridControl grid)
        {
            if (grid == null)
                return null;

            return grid.MainView as GridView;
        }
    }
}
