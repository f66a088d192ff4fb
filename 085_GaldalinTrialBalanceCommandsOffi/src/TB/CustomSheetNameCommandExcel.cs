/*
 * Lets the user rename the active Excel sheet, but only in an LS report and only when that sheet
 * sits at one of two fixed positions. Invoke checks the position, then runs an orchestrator seeded
 * with the current sheet name. If the orchestrator reports a change, the new name is checked for
 * invalid characters and duplicates. The workbook is then unprotected, the sheet renamed and
 * protection restored. Refusals surface as ErrorMessageException with a message id, and every
 * catch block rethrows the original exception.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using System;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
 public static class CustomSheetNameCommandExcel
 {
  /// <summary>
  /// These positions are compared with ActiveSheet.Index: legacy reports allow positions 6 and 7,
  /// enhanced reports 4 and 5.
  /// </summary>
  private const int CustomSheet1IndexLegacyReport = 6;
  private const int CustomSheet2IndexLegacyReport = 7;
  private const int CustomSheet1IndexEnhancedReport = 4;
  private const int CustomSheet2IndexEnhancedReport = 5;

  private static void Validate(ICommandContextExcel commandContext)
  {
   try
   {
    // Example: with IsEnhancedReport true and the fifth sheet active, Index 5 equals
    // indexCustomSheet2, so no exception is thrown. In a legacy report the same sheet fails the
    // check.
    int indexCustomSheet1 = (commandContext.IsEnhancedReport ? CustomSheet1IndexEnhancedReport : CustomSheet1IndexLegacyReport);
    int indexCustomSheet2 = (commandContext.IsEnhancedReport ? CustomSheet2IndexEnhancedReport : CustomSheet2IndexLegacyReport);
    if (!commandContext.Workpaper.IsLSReport ||
      (commandContext.Workbook.ActiveSheet.Index != indexCustomSheet1 &&
       commandContext.Workbook.ActiveSheet.Index != indexCustomSheet2))
    {
     throw new ErrorMessageException(MessageId.CustomSheetNameNotAvailable, MsgBoxStyle.Information);
    }
   }
   catch (Exception e)
   {
    throw;
   }
  }

  public static void Invoke(ICommandContextExcel commandContext)
  {
   try
   {
    Validate(commandContext);

    CustomSheetNameOrchestrator customSheetNameOrchestrator = new CustomSheetNameOrchestrator(commandContext);
    // Changed and SheetName are read only after Run returns.
    customSheetNameOrchestrator.Run(commandContext.Workbook.ActiveSheet.Name);

    if (customSheetNameOrchestrator.Changed)
    {
     // Name checks come before the rename, so an invalid or duplicate name throws while the
     // workbook's protection is still untouched.
     ValidateSheetName(commandContext, customSheetNameOrchestrator.SheetName);
     ChangeSheetName(commandContext, customSheetNameOrchestrator.SheetName);
    }
   }
   catch (Exception ex)
   {
    throw;
   }
  }

  static void ValidateSheetName(ICommandContextExcel commandContext, string sheetName)
  {
   try
   {
    if (!InvalidCharacters.IsValidSheetName(sheetName))
    {
     throw new ErrorMessageException(MessageId.CustomSheetNameInvalid, MsgBoxStyle.Information);
    }

    if (ExcelWorkbook.IsDuplicateSheetName(commandContext.Workbook, sheetName))
    {
     throw new ErrorMessageException(MessageId.CustomSheetNameDuplicate, MsgBoxStyle.Information);
    }
   }
   catch (Exception ex)
   {
    throw;
   }
  }

  static void ChangeSheetName(ICommandContextExcel commandContext, string sheetName)
  {
   try
   {
    // Protection is lifted only around the single name assignment and restored right after it.
    ExcelProtection.UnprotectWorkbook(commandContext);

    commandContext.Workbook.ActiveSheet.Name = sheetName;

    ExcelProtection.ProtectWorkbook(commandContext);
   }
   catch (Exception ex)
   {
    throw;
   }
  }
 }
}
