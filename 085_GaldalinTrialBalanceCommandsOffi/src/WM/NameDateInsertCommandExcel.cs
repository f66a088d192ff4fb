/*
 * Inserts a name/date link formula into the selected Excel range of an engagement workpaper and
 * returns the link's current value as text. Invoke builds a link definition from the field name
 * and period, reads its present value, and then picks a date format. Three binder date fields get
 * a fixed long format, other date fields get a format chosen through TBLinkDateFormatCommand, and
 * all other fields get none. The formula is written inside a sheet-unprotection scope.
 * SkipNameDateFunction separately reports whether the current selection is protected.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.CSharp.RuntimeBinder;


namespace Galdalin.TrialBalance.Commands.Office.WM
{

    public static class NameDateInsertCommandExcel
    {
        public static string Invoke(ICommandContextExcel commandContext, string fieldName, int period)
        {
            // Non-engagement workpapers and trial-balance workpapers are both rejected, with the
            // same message id.
            if (commandContext.NotEngagementWorkpaper)
                throw new ErrorMessageException(MessageId.CommandDisabledInNonEngagementWorkpaper);
            if (commandContext.Workpaper.IsTrialBalance)
                throw new ErrorMessageException(MessageId.CommandDisabledInNonEngagementWorkpaper);
            INameDateLinkDefinition nameDateLinkDefinition = NameDateLinkDefinitionFactory.Create(fieldName, period);

            // The value is read before anything is inserted, and it is what every successful path
            // returns.
            string strExistingLink = NameDateLinkEvaluator.GetValueAsString(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameDateLinkDefinition);

            string nameDateFormat = string.Empty;

            NameDateLinkField.BinderDate efoField;
            // The parse result is not checked, so a name that matches no BinderDate member leaves
            // efoField at the enum's default value.
            Enum.TryParse(nameDateLinkDefinition.FieldName, true, out efoField);

            //just return the binder data
            if (efoField == NameDateLinkField.BinderDate.BinderFilesDueDate || efoField == NameDateLinkField.BinderDate.BinderDateLastFileReferenced || efoField == NameDateLinkField.BinderDate.WPCreationDate)
            {
                // An empty value for these three fields ends the command with nothing inserted.
                // Otherwise the format is the French-Canada long format or full month name,
                // unpadded day and four-digit year.
                if (string.IsNullOrEmpty(strExistingLink))
                {
                    return strExistingLink;
                }
                else
                    nameDateFormat = Localizer.IsFrenchCanada ? Localizer.DateFormatLong : "MMMM d, yyyy"; ;
            }
            else if (nameDateLinkDefinition.FieldType == NameDateLinkFieldType.BinderDate || nameDateLinkDefinition.FieldType == NameDateLinkFieldType.DateAndTimeColumn)
            {
                nameDateFormat =TBLinkDateFormatCommand.Invoke(commandContext);
                // An empty format means none was chosen, so nothing is inserted and an empty
                // string is returned.
                if (string.IsNullOrEmpty(nameDateFormat))
                {
                    return string.Empty;
                }
            }

            ProtectionStatus sheetProtStatus;
            // The sheet is unprotected for the length of the using block, and disposing the scope
            // at its end closes that scope.
            using (ScopeExcelSheetProtection scopedSheetUnprotection = new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, true, out sheetProtStatus))
            {
                if (sheetProtStatus == ProtectionStatus.Failure)
                    throw new ErrorMessageException(MessageId.FailedToUnprotectSheet, MsgBoxStyle.Critical);

                // The selection is cast with as, so a selection that is not a range arrives as
                // null. Fields that are not dates pass an empty format.
                NameDateLinkInsertActionExcel.InsertFormula(commandContext.ExcelApp.Selection as Range, fieldName, nameDateFormat, period);
                return strExistingLink;
            }
        }

        /// <summary>
        /// Any exception from the protection check yields false, so a failed check is reported as
        /// an unprotected selection.
        /// </summary>
        public static bool SkipNameDateFunction(_Application excelApp)
        {
            try
            {
                return ExcelApplication.IsSelectionProtected(excelApp);
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

}
