/*
 * Finds where a QuickBooks export's data sits in the Excel sheet and prepares a staging sheet for
 * it. GetQuikBookDataRow scans the top-left 10x10 cells for the first cell containing the
 * character with code 183. That cell gives the data start row and the account description column,
 * and the row above it is searched for "Debit" and "Credit" headers. IsValidQuickBookFile accepts
 * the resulting coordinates only when all four are nonzero. CreateQbStagingSheet adds a
 * "CleanSheet" worksheet if none exists.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Custom;
using PostSharp.Patterns.Diagnostics.Custom.Formatters;
using PostSharp.Patterns.Diagnostics.Backends.Microsoft;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.CommonLibrary;
using Microsoft.VisualBasic;
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.TB
{
    public static class QuickBooksImportHelper
    {

        // Get start row and destination columns
        public static QuickBookDataCoord GetQuikBookDataRow(_Application excelApp)
        {
            // Zero means not found; if an exception occurs, these zeros or any partly filled
            // values are returned, and the validity check rejects them.
            QuickBookDataCoord returnValue = new QuickBookDataCoord
            {
                iDataStartRow = 0,
                iAccDescCol = 0,
                iDebitCol = 0,
                iCreditCol = 0
            };

            int iRowNo;
            int iColNo;
            int iColNoIn;
            string strHeader;
            string strCellValue;
            object objCellValue;

            try
            {
                strCellValue = string.Empty;
                // Excel cells are 1-based, and only rows and columns 1 to 10 are searched, so a
                // marker outside that block leaves every coordinate at zero.
                for (iRowNo = 1; iRowNo <= 10; iRowNo++)
                {
                    for (iColNo = 1; iColNo <= 10; iColNo++)
                    {
                        objCellValue = ((Range)excelApp.Cells[iRowNo, iColNo]).Value;
                        if (objCellValue != null)
                            strCellValue = objCellValue.ToString();

                        if (strCellValue.Contains(Strings.Chr(183).ToString()))
                        {
                            returnValue.iDataStartRow = (short)iRowNo;
                            returnValue.iAccDescCol = (short)iColNo;

                            // With the marker in row 1 there is no header row above it, so the
                            // debit and credit columns stay zero and the file fails validation.
                            if (iRowNo == 1)
                                break;

                            // Headers are matched only to the right of the description column, by
                            // exact case-sensitive text, and the first match wins; for example,
                            // "Debit" in columns 5 and 7 gives iDebitCol 5.
                            for (iColNoIn = iColNo + 1; iColNoIn <= 10; iColNoIn++)
                            {
                                strHeader = Convert.ToString(((Range)excelApp.Cells[iRowNo - 1, iColNoIn]).Value);
                                if (returnValue.iDebitCol == 0 && strHeader == "Debit")
                                {
                                    returnValue.iDebitCol = (short)iColNoIn;
                                }
                                if (returnValue.iCreditCol == 0 && strHeader == "Credit")
                                {
                                    returnValue.iCreditCol = (short)iColNoIn;
                                }
                            }

                            break;
                        }
                    }

                    // The inner break only leaves the column loop, so this check also ends the row
                    // scan once the marker is found.
                    if (returnValue.iDataStartRow > 0)
                    {
                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
            }

            return returnValue;

        }

        public static void CreateQbStagingSheet(_Application excelApp)
        {
            try
            {
                // Adds the sheet only when no worksheet has that exact name, so repeated calls
                // don't create duplicates.
                if (excelApp.Worksheets.Cast<Worksheet>().All(sh => sh.Name != "CleanSheet"))
                {
                    Worksheet staggingSheet =
                    (Worksheet)excelApp.Sheets.Add();
                    staggingSheet.Name = "CleanSheet";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
            }
        }

        public static bool IsValidQuickBookFile(QuickBookDataCoord qbCoord)
        {
            try
            {
                // A zero coordinate means the scan missed either the marker or one of the two
                // headers.
                if (qbCoord.iDataStartRow != 0 &&
                qbCoord.iAccDescCol != 0 &&
                qbCoord.iDebitCol != 0 &&
                qbCoord.iCreditCol != 0)
                    return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
            }

            return false;
        }


    }
}
