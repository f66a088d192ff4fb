using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Lets the user pick a format for a linked date cell and, for two-period formats, rewrites the
    /// cell formula to join both dates.
    /// </summary>
    public static class TBLinkDateFormatCommandExcel
    {
        /// <summary>
        /// Returns empty when nothing is picked. The formula is replaced only when the picked
        /// format contains "zzzz".
        /// </summary>
        public static string GetSelectedFormat(ICommandContextExcel commandContext, ref string formula)
        {
            var xlApp = commandContext.ExcelApp as Application;

            var dateFormat = string.Empty;
            // Turned on so the dialog and sheet repaint while the user chooses, then turned off
            // again before returning.
            xlApp.ScreenUpdating = true;

            var selectedFormat = TBLinkDateFormatCommand.Invoke(commandContext);

            if (selectedFormat == string.Empty)
                return string.Empty; 
            
            //'Functions for manipulating format

            if (selectedFormat.IndexOf("zzzz") >= 0)
            {
                string str2 = string.Empty;
                string str5 = string.Empty;
                string str6 = string.Empty;
                string str7 = string.Empty;

                if (Localizer.IsFrenchCanada)
                {
                    str2 = Strings.Left(formula, 8);
                    str5 = formula;

                    // A format starting "yyyy" with "zzzz" at position six shows years only; other
                    // formats get a day, month and year.
                    if ((Strings.Mid(selectedFormat, 1, 4).ToUpper() == "YYYY") && (Strings.Mid(selectedFormat, 6, 4).ToUpper() == "ZZZZ"))
                        selectedFormat = "aaaa";
                    else
                        selectedFormat = "j mmmm aaaa";

                    // Drops the first character of the formula, the leading "=", before the
                    // reference is reused.
                    str2 = Strings.Right(str2, checked (str2.Length - 1));
                    str5 = Strings.Right(str5, checked (str5.Length - 1));

                    str6 = NameDateQueryExcel_NOT_YET_REFACTORED.GetOtherAndValue(ref str2, str5);
                    str7 = "=CONCATENATE(TEXT(" + str5 + ",\"" + selectedFormat + "\"),\" et \",TEXT(" + str6 + ",\"aaaa\"))";
                    formula = str7;

                    dateFormat = selectedFormat;
                }
                else
                {
                    str2 = Strings.Left(formula, 8);
                    str5 = formula;
                    // Removes the last six characters of the picked format before it goes into the
                    // TEXT call.
                    selectedFormat = Strings.Left(selectedFormat, checked (selectedFormat.Length - 6));

                    str2 = Strings.Right(str2, checked (str2.Length - 1));
                    str5 = Strings.Right(str5, checked (str5.Length - 1));

                    str6 = NameDateQueryExcel_NOT_YET_REFACTORED.GetOtherAndValue(ref str2, str5);
                    str7 = "=CONCATENATE(TEXT(" + str5 + ",\"" + selectedFormat + "\"),\" and \",TEXT(" + str6 + ",\"yyyy\"))";
                    formula = str7;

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
