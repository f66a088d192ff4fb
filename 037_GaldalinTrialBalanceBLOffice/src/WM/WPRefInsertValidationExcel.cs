/*
 * Decides whether a workpaper reference may be inserted at the active Excel cell, and throws
 * ErrorMessageException to stop the action. Validate runs ValidatePreconditions, then checks that
 * the sheet is not protected in a way that cannot be undone. ValidatePreconditions applies general
 * workbook and engagement checks in order, then branches to trial-balance checks or LS report
 * checks depending on the workpaper. Both branch checks read the column ID from the header row at
 * the active cell's column.
 */
using System;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    /// <summary>
    /// Class provides common validation for WPRef ribbon button.
    /// </summary>
    public static class WPRefInsertValidationExcel
    {
        /// <summary>
        /// Validates the specified command context.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public static bool Validate(ICommandContextExcel commandContext)
        {
            try
            {
                ValidatePreconditions(commandContext);

                // The scope is opened only to read protectionStatus; nothing else is done inside
                // the block.
                using (new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, true, out ProtectionStatus protectionStatus))
                {
                    if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect)
                        throw new ErrorMessageException(MessageId.ErrMsgFileProtectedPasswordRequired, MsgBoxStyle.Critical);
                }

                // There is no false result: the method either returns true or throws.
                return true;
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: missing workbook, protected
        /// selection in an enhanced report, engagement-only mode, shadow workpaper, then the
        /// type-specific checks. A workpaper that is both a trial balance and an LS report goes
        /// through both sets of checks.
        /// </summary>
        public static void ValidatePreconditions(ICommandContextExcel commandContext)
        {
            try
            {
                var app = commandContext.ExcelApp;

                if (commandContext.Workbook == null)
                    throw new ErrorMessageException(MessageId.ErrMsgUnknownError);

                if (ExcelApplication.IsSelectionProtected(app) && commandContext.IsEnhancedReport)
                    throw new ErrorMessageException(MessageId.ErrMsgFileProtectedPasswordRequired, MsgBoxStyle.Critical);

                //i. Block function when unlinked workpaper is open - for single current WP and UN currentl WP integrity
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ErrMsgSectionNotAvailableOutOfEngagement);

                //j. Block when focus is in shadow workpaper - do not need be in engagement (shadow wp is Solo by default)
                if (WorkpaperEntityQueries.IsShadowWorkpaper(commandContext.WorkpaperFullPath))
                    throw new ErrorMessageException(MessageId.ErrMsgShadowWorkpaperCannotBeModified);

                if (commandContext.Workpaper.IsTrialBalance)
                    ValidateTBWorkbookPreconditions(commandContext);

                if (commandContext.Workpaper.IsLSReport)
                    ValidateTargetCellInLSReport(commandContext, commandContext.Sheet);
            }
            catch (Exception ex)
            {
                throw;//No need to wrap - allow to throw inner ErrorMessageException and log others if not handled "forever"
            }
        }

        public static void ValidateTargetCellInLSReport(ICommandContextExcel commandContext, _Worksheet worksheet)
        {
            try
            {
                string colID = ExcelGlobalFunctions.GetCellValueAsString(commandContext.Sheet, TableService.TB_COLUMNS_IDS_ROW, commandContext.ExcelApp.ActiveCell.Column);
                // Only computed columns are checked further, and then only on rows that carry
                // metadata; every other cell passes.
                if (TBColumnHelper.IsComputedColumn(colID))
                {
                    var cell = commandContext.Cell;
                    if (ExcelGlobalFunctions.HasMetaData(worksheet, cell.Row))
                    {
                        string wpindex = ExcelGlobalFunctions.GetCellValueAsString(worksheet, LSReportInsertService.LSReportWPINDEXRow, cell.Column);
                        // A WP index cell that is empty or "-1" counts as having no reference, so
                        // insertion is allowed; any other value blocks it.
                        if (!string.IsNullOrEmpty(wpindex) && wpindex != "-1")
                        {
                            throw new ErrorMessageException(MessageId.ErrMsgCannotModifyDocWPRefIncluded);
                        }
                    }
                }

            }
            catch (ErrorMessageException)
            {
                throw;
            }
            catch (Exception ex)
            {
                //Not need notify user for unexpected fails - Excel will show if not handled
                throw;
            }
        }

        public static void ValidateTBWorkbookPreconditions(ICommandContextExcel commandContext)
        {
            try
            {
                var colID = ExcelGlobalFunctions.GetCellValueAsString(commandContext.Sheet,
                    TableService.TB_COLUMNS_IDS_ROW, commandContext.ExcelApp.ActiveCell.Column);
                try
                {
                    // Editing is refused unless TB edit mode is on, the column's type in AoDB is
                    // AJE, and the active row's description cell does not hold the
                    // LINE_TO_DESCRIBE text.
                    if (!ExcelGlobalFunctions.IsTBEditModeOn(commandContext.ExcelApp))
                        throw new ErrorMessageException(MessageId.ErrMsgCannotModifyTBwithzoomsmaller90);

                    if (AoDB.GetColumnType(commandContext.BinderGuid, commandContext.WorkpaperGuid, colID) != Col_Type.AJE)
                        throw new ErrorMessageException(MessageId.ErrMsgCannotModifyCompCol);

                    if (ExcelGlobalFunctions.GetCellValueAsString(commandContext.Sheet,
                            commandContext.ExcelApp.ActiveCell.Row,
                            TBSpecifics.DESCRIPTION_COLUMN) == TBSpecifics.LINE_TO_DESCRIBE)
                        throw new ErrorMessageException(MessageId.ErrMsgCannotModifyGrayLabelCell);
                }
                catch (ErrorMessageException)
                {
                    // Validation failures pass through to the caller unchanged.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception from these checks is traced and swallowed, so the method
                    // returns normally and the insert is not blocked.
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                //Not need notify user for unexpected fails - Excel will show if not handled
                throw;
            }
        }

    }
}
