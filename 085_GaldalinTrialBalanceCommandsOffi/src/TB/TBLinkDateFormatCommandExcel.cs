/*
 * Asks the user for a date format through TBLinkDateFormatCommand and returns it. When the chosen
 * format contains "zzzz", it also rewrites the caller's formula. The formula, minus its first
 * character, goes to NameDateQueryExcel_NOT_YET_REFACTORED.GetOtherAndValue along with characters
 * two to eight. The result is built into a CONCATENATE of two TEXT calls. Localizer selects the
 * French Canada joining word and formats.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class TBLinkDateFormatCommandExcel
    {
        public static string GetSelectedFormat(ICommandContextExcel commandContext, ref string formula)
        {
            var xlApp = commandContext.ExcelApp as Application;

            var dateFormat = string.Empty;
            // Screen updating is switched on while the format is chosen and switched off again
            // before the normal return.
            xlApp.ScreenUpdating = true;

            var selectedFormat = TBLinkDateFormatCommand.Invoke(commandContext);

            // An empty choice returns at once: formula is left untouched and screen updating stays
            // on.
            if (selectedFormat == string.Empty)
                return string.Empty; 
            
            //'Functions for manipulating format

            if (selectedFormat.IndexOf("zzzz") >= 0)
            {
                string funcName = string.Empty;
                string funcCall = string.Empty;
                string otherFunc = string.Empty;
                string newFormula = string.Empty;

                if (Localizer.IsFrenchCanada)
                {
                    funcName = Strings.Left(formula, 8);
                    funcCall = formula;

                    // Compares characters 1–4 and 6–9 ignoring case, so "yyyy zzzz" becomes "aaaa"
                    // and anything else becomes "j mmmm aaaa".
                    if ((Strings.Mid(selectedFormat, 1, 4).ToUpper() == "YYYY") && (Strings.Mid(selectedFormat, 6, 4).ToUpper() == "ZZZZ"))
                        selectedFormat = "aaaa";
                    else
                        selectedFormat = "j mmmm aaaa";

                    // Dropping the first character turns "=ABCDEFGHI" into funcName "ABCDEFG" and
                    // funcCall "ABCDEFGHI".
                    funcName = Strings.Right(funcName, checked (funcName.Length - 1));
                    funcCall = Strings.Right(funcCall, checked (funcCall.Length - 1));

                    otherFunc = NameDateQueryExcel_NOT_YET_REFACTORED.GetOtherAndValue(ref funcName, funcCall);
                    newFormula = "=CONCATENATE(TEXT(" + funcCall + ",\"" + selectedFormat + "\"),\" et \",TEXT(" + otherFunc + ",\"aaaa\"))";
                    // The new formula reaches the caller through the ref parameter.
                    formula = newFormula;

                    dateFormat = selectedFormat;
                }
                else
                {
                    funcName = Strings.Left(formula, 8);
                    funcCall = formula;
                    // Cuts the last six characters, so a ten-character format keeps only its first
                    // four.
                    selectedFormat = Strings.Left(selectedFormat, checked (selectedFormat.Length - 6));

                    funcName = Strings.Right(funcName, checked (funcName.Length - 1));
                    funcCall = Strings.Right(funcCall, checked (funcCall.Length - 1));

                    // funcName is passed by ref, but only the returned string is used afterwards.
                    otherFunc = NameDateQueryExcel_NOT_YET_REFACTORED.GetOtherAndValue(ref funcName, funcCall);
                    newFormula = "=CONCATENATE(TEXT(" + funcCall + ",\"" + selectedFormat + "\"),\" and \",TEXT(" + otherFunc + ",\"yyyy\"))";
                    formula = newFormula;

                    dateFormat = selectedFormat;
                }
            }
            else
            {
                dateFormat = selectedFormat;
            }

            xlApp.ScreenUpdating = false;
            return dateFormat;
        }
    }
}
