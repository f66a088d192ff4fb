// The command context interfaces of the Office hosts, which CommandContextOffice, CommandContextExcel and
// CommandContextWord implement and this part's actions (and 057, 103) take; declared nowhere in the tree. They hold
// the members those classes add to 019's ICommandContext.
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.BL.Office
{
    public interface ICommandContextOffice : ICommandContext
    {
        bool IsOfficeFrenchLanguageID { get; }
    }

    public interface ICommandContextExcel : ICommandContextOffice
    {
        bool IsExcelFrenchLanguageID { get; }
        Microsoft.Office.Interop.Excel._Application OfficeApp { get; }
        Microsoft.Office.Interop.Excel._Application ExcelApp { get; }
        Microsoft.Office.Interop.Excel._Workbook Workbook { get; }
        Microsoft.Office.Interop.Excel._Worksheet Sheet { get; }
        Microsoft.Office.Interop.Excel.Range Cell { get; }
        bool IsActiveSheetFund { get; }
    }

    public interface ICommandContextWord : ICommandContextOffice
    {
        Microsoft.Office.Interop.Word._Application OfficeApp { get; }
        Microsoft.Office.Interop.Word._Application WordApp { get; }
        Microsoft.Office.Interop.Word._Document Document { get; }
    }
}
