// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the application, window and
// old-style menu members that 058 (Galdalin.CommonLibrary.Office) calls to save and restore Excel's settings around a
// scope and to find its menus. Variant results are dynamic, as an add-in that embeds the interop types sees them.
// Excel does not run here, so nothing implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        dynamic Selection { get; }
        Window ActiveWindow { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        MenuBars MenuBars { get; }
        bool DisplayAlerts { get; set; }
        bool DisplayStatusBar { get; set; }
        bool EnableEvents { get; set; }
        bool Iteration { get; set; }
        bool ScreenUpdating { get; set; }
        XlCalculation Calculation { get; set; }
        void Quit();
    }

    public partial interface Window
    {
        dynamic ActiveSheet { get; }
        XlWindowView View { get; set; }
    }

    public interface MenuBars
    {
        MenuBar this[object Index] { get; }
    }

    public interface MenuBar
    {
        Menus Menus { get; }
    }

    public interface Menus
    {
        Menu this[object Index] { get; }
    }

    public interface Menu
    {
        bool Enabled { get; set; }
        MenuItems MenuItems { get; }
        void Delete();
    }

    public interface MenuItems
    {
        dynamic this[object Index] { get; }
    }

    public interface MenuItem
    {
        bool Enabled { get; set; }
        bool Checked { get; set; }
        void Delete();
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2
    }

    public enum XlWindowView
    {
        xlNormalView = 1,
        xlPageBreakPreview = 2,
        xlPageLayoutView = 3
    }

    public enum XlSheetType
    {
        xlExcel4MacroSheet = 3,
        xlWorksheet = -4167
    }

    public enum Constants
    {
        xlCenter = -4108,
        xlLeft = -4131,
        xlAutomatic = -4105,
        xlRight = -4152,
        xlNone = -4142,
        xlSolid = 1,
        xlTop = -4160
    }
}
