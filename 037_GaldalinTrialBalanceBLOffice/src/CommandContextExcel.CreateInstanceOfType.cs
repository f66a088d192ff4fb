// The factory form 085's trial balance edit mode command builds its refresh context with: the context type given, made
// from the application, workbook, sheet, origin and command id, as the two CreateInstance overloads above make theirs.
using System;
using System.Reflection;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Office
{
    public partial class CommandContextExcel
    {
        public static ICommandContextExcel CreateInstance(Type type,
          Microsoft.Office.Interop.Excel._Application excelApp,
          Microsoft.Office.Interop.Excel._Workbook workbook,
          Microsoft.Office.Interop.Excel._Worksheet sheet,
          CommandOrigin origin,
          CommandId commandId)
        {
            return (ICommandContextExcel)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { excelApp, workbook, sheet, origin, commandId }, null);
        }
    }
}
