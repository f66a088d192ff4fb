/*
 * Fills one worksheet row of the classified detail report per call: an account row from a pivot
 * record, a sum row from a formula template, a total-of-all-groups row, or a net income row. Each
 * method walks HeaderCollection in order, skips the account and description columns, and branches
 * on the column. Variance columns get their stored formula turned into an Excel formula,
 * work-paper reference columns get a note or a blank, and columns whose name parses as a number
 * get a value. ProcessRowFormat formats each cell before it is written and takes the column by
 * ref, so it may move the target column. Any exception is handed to an OnException handler and
 * then rethrown.
 */
using Microsoft.VisualBasic;
using System;
using System.Globalization;
using System.Linq;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.VB6.DB.ADO;
using PostSharp.ImplementationDetails_c1efbdb9;

namespace Galdalin.TrialBalance.LegacyReports
{
    using Galdalin.TrialBalance.DAL;
    using Galdalin.TrialBalance.Resources;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Infrastructure;
    using Microsoft.Office.Interop.Excel;

    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        #region Methods
        /// <summary>
        /// Writes account values into row iRowEnd. The AD_UID note key and the TBMatrix lookup both
        /// read rsPivot's current record, so rsPivot must already be on this account's record.
        /// </summary>
        private void FillInAccountRow(ADORecordSetHelper rsPivot, int iRowEnd, Worksheet Sheet4, bool bApplyFormat, int nUnderline)
        {
            try
            {
                int i;
                int y;
                Enums.DbColumnType nColumnType=0;
                int r;
                string ca;
                string rt;
                string s;
                string @do;
                double wb;

                // i stays fixed as the target row, and only the column changes from one header to
                // the next.
                i = iRowEnd;

                // r runs from 1 but HeaderCollection is indexed from zero, so every access uses r
                // - 1. An empty collection leaves the row untouched.
                for (r = 1; r <= HeaderCollection.Count; r++)
                {
                    s = ((CellInfo)HeaderCollection[r - 1]).Name;
                    // Account and description columns are left untouched here. The header name is
                    // upper-cased before comparing, so the skip matches only if these constants
                    // are upper case.
                    if ((string.Compare(s.ToUpper(), TEXT_ACCOUNT) != 0) && (string.Compare(s.ToUpper(), TEXT_DESCRIPTION) != 0))
                    {
                        // y is this header's sheet column. ProcessRowFormat takes it by ref, so
                        // each write goes to whatever column that call leaves in y.
                        y = ((CellInfo)HeaderCollection[r - 1]).Column;

                        nColumnType = (Enums.DbColumnType)(((CellInfo)HeaderCollection[r-1]).ColumnType);
                        if (nColumnType == Enums.DbColumnType.VarianceColumnType)
                        {
                            // Variance cells are always formatted with underline 0, whatever
                            // nUnderline was passed. EPFormulaToExcelFormula then rewrites the
                            // header's stored formula for row i and column y.
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, 0, Enums.FormatShowZeroOrBlank.ShowZero);

                            ca = ((CellInfo)HeaderCollection[r - 1]).Formula;

                            ((Range)Sheet4.Cells[i,y]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(i, y, ca);
                        }
                        else if (nColumnType == Enums.DbColumnType.WpRefColumnType)
                        {
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);

                            // The note is looked up by a two-part key: the account's AD_UID from
                            // the current pivot record and this column's header name.
                            string[] KeyArray = new string[2];
                            KeyArray[0] = Convert.ToString(rsPivot["AD_UID"]);
                            KeyArray[1] = s;

                            // Searches WPRef_Text through the shared g_oWPRef_TextRS record set,
                            // passed by ref, scoped to the current trial balance ID and
                            // connection.
                            TBSearchResult TBSr = g_GlobalTBSearch.Search(ref g_oWPRef_TextRS,
                                                                          "WPRef_Text",
                                                                          "PrimaryKey",
                                                                          GaldalinConvert.ToInt32(KeyArray[0]),
                                                                          KeyArray[1],
                                                                          LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                          LegacyReportsGlobalVariables.gConnectionObject2);

                            // When there is no match, an empty string is written, so an earlier
                            // note in the cell is cleared rather than kept.
                            if (!(TBSr == null))
                            {
                                rt = TBSr.Note;

                                ((Range)Sheet4.Cells[i, y]).Formula = rt;
                            }
                            else
                            {
                                ((Range)Sheet4.Cells[i, y]).Formula ="";

                            }
                        }
                        else if ((double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out wb) == true))
                        {
                            // A header name that parses as a number in the current culture names a
                            // data field. NumberStyles.Any also accepts signs, separators and
                            // currency symbols, and the name is later read as an integer field
                            // number.
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);

                            // map directly to a data field
                            if (!(g_oMatrixSheet4Dictionary == null))
                            {
                                // TBMatrix gives the current pivot record's value for the field
                                // number in the name; for example, a column named "3" reads field
                                // 3. Without the matrix dictionary, the cell gets "0".
                                @do = TBMatrix(rsPivot, GaldalinConvert.ToInt32(s)).ToString();
                            }
                            else
                            {
                                @do = "0";
                            }

                            // The new value is written only when the cell's current formula text
                            // differs from it, which saves a worksheet write when the text already
                            // matches.
                            if (string.Compare(Convert.ToString(((Range)Sheet4.Cells[i, y]).Formula), @do) != 0)
                            {
                                // For French Canada the value text is turned back into a double
                                // before writing, so the cell receives a number rather than a
                                // string. Other locales write the text as is.
                                if (Localizer.IsFrenchCanada)
                                {
                                    ((Range)Sheet4.Cells[i, y]).Formula = GaldalinConvert.ToDouble(@do);
                                }
                                else
                                {
                                    ((Range)Sheet4.Cells[i, y]).Formula = @do;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is wrapped in a MethodExecutionArgs with no instance or arguments
                // and passed to OnException. The bare throw then rethrows it with its original
                // stack trace.
                PostSharp.Aspects.MethodExecutionArgs pse = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                pse.Exception = exc;
                AspectExceptionSupport.a305.OnException(pse);
                throw;

            }
        }

        /// <summary>
        /// Writes a sum row into row iRowEnd from sRowSum, a formula template in which C stands for
        /// the column. nUnderline defaults to 2, and bFillValue chooses between writing the formula
        /// and writing its evaluated result.
        /// </summary>
        private void FillInSumRow(Worksheet Sheet4, int iRowEnd, string sRowSum, bool bApplyFormat, int nUnderline = 2, bool bFillValue = false)
        {
            try
            {
                // Times the whole fill, labelled with the template text. The timer stops when the
                // using block disposes it, including when an exception leaves the block.
                using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(5u, sRowSum, (Func<string>)null))
                {
                    int i;
                    int y;
                    Enums.DbColumnType nColumnType = 0;
                    int r;
                    string s;
                    string dt;
                    string sRowSum1;
                    string s_ColumnChar;
                    double cc;


                    i = iRowEnd;

                    for (r = 1; r <= HeaderCollection.Count; r++)
                    {
                        s = ((CellInfo)HeaderCollection[r - 1]).Name;

                        if ((string.Compare(s.ToUpper(), TEXT_ACCOUNT) != 0) && (string.Compare(s.ToUpper(), TEXT_DESCRIPTION) != 0))
                        {
                            y = ((CellInfo)HeaderCollection[r - 1]).Column;

                            nColumnType = (Enums.DbColumnType)(((CellInfo)HeaderCollection[r-1]).ColumnType);
                            if (nColumnType == Enums.DbColumnType.VarianceColumnType)
                            {
                                // As in the account row, variance cells ignore nUnderline and use
                                // underline 0.
                                ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, 0, Enums.FormatShowZeroOrBlank.ShowZero);

                                dt = ((CellInfo)HeaderCollection[r - 1]).Formula;

                                ((Range)Sheet4.Cells[i, y]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(i, y, dt);
                            }
                            else if (nColumnType == Enums.DbColumnType.WpRefColumnType)
                            {
                                // Work-paper reference cells in a sum row are formatted but left
                                // blank.
                                ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);

                                ((Range)Sheet4.Cells[i, y]).Formula = "";

                            }
                            else if ((double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out cc) == true))
                            {
                                ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);

                                // map directly to a data field

                                // find ColumnChar
                                s_ColumnChar = LegacyReportsStaticFunctions.NumToXlLetter(y);


                                // Each column starts again from the unchanged template, so each
                                // column gets only its own letter.
                                sRowSum1 = sRowSum;
                                // Every upper-case C is replaced, case-sensitively, with the
                                // column letter; if NumToXlLetter gives "E" for y, "=SUM(C4:C9)"
                                // becomes "=SUM(E4:E9)". Any other upper-case C in the template is
                                // replaced as well, so the template must use C only as the
                                // placeholder.
                                sRowSum1= Strings.Replace(sRowSum1, "C", s_ColumnChar, 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);

                                // With bFillValue, EvaluateLongFormula works out the formula
                                // against the sheet and its result is written, so the cell holds a
                                // fixed value rather than a live formula.
                                if (bFillValue)
                                {
                                    ((Range)Sheet4.Cells[i, y]).Formula = LegacyReportsStaticFunctions.EvaluateLongFormula(Sheet4, sRowSum1);
                                }
                                else
                                {
                                    ((Range)Sheet4.Cells[i, y]).Formula = sRowSum1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Reports the exception through OnException and rethrows it, the same way as the
                // account row.
                PostSharp.Aspects.MethodExecutionArgs pse = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                pse.Exception = exc;
                AspectExceptionSupport.a306.OnException(pse);
                throw;

            }
        }

        /// <summary>
        /// Writes the total-of-all-groups row into row iRowEnd. nUnderline defaults to 1, but
        /// variance columns still use underline 0.
        /// </summary>
        private void FillInTotalAllGroup(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            try
            {
                int i;
                int y;
                Enums.DbColumnType nColumnType=0;
                int r;
                string s;
                string d;
                double tmp;

                i = iRowEnd;
                // for each column  total all groups
                for (r = 1; r <= HeaderCollection.Count; r++)
                {
                    s = ((CellInfo)HeaderCollection[r-1]).Name;

                    if ((string.Compare(s.ToUpper(), TEXT_ACCOUNT) != 0) && (string.Compare(s.ToUpper(), TEXT_DESCRIPTION) != 0))
                    {
                        y = ((CellInfo)HeaderCollection[r - 1]).Column;

                        nColumnType = (Enums.DbColumnType)(((CellInfo)HeaderCollection[r - 1]).ColumnType);
                        if (nColumnType == Enums.DbColumnType.VarianceColumnType)
                        {
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, 0, Enums.FormatShowZeroOrBlank.ShowZero);

                            d = ((CellInfo)HeaderCollection[r - 1]).Formula;

                            ((Range)Sheet4.Cells[i, y]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(i, y, d);
                        }
                        else if (nColumnType == Enums.DbColumnType.WpRefColumnType)
                        {
                            // Work-paper reference cells in the total row are formatted and then
                            // cleared.
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);
                            ((Range)Sheet4.Cells[i, y]).Formula = "";
                        }
                        else if ((double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out tmp) == true))
                        {
                            // Numeric columns take their value from CalcTAGQueryValue, using the
                            // header name read as a field number.
                            ProcessRowFormat(Sheet4, i, ref y, (CellInfo)HeaderCollection[r - 1], bApplyFormat, nUnderline, Enums.FormatShowZeroOrBlank.ShowZero);

                            // map directly to a data field
                            ((Range)Sheet4.Cells[i, y]).Formula = CalcTAGQueryValue(GaldalinConvert.ToInt32(s));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Reports the exception through OnException and then rethrows it.
                PostSharp.Aspects.MethodExecutionArgs pse = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                pse.Exception = exc;
                AspectExceptionSupport.a307.OnException(pse);
                throw;

            }
        }

        /// <summary>
        /// Writes the net income row into row iRowEnd by passing each non-skipped column to
        /// FillInNetIncomeRowExtracted.
        /// </summary>
        private void FillInNIRow(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            try
            {
                // These net income texts and offsets are declared once, outside the column loop,
                // and passed by ref. Whatever the helper stores while handling one column is still
                // there when it handles the next.
                string i_Net_Income = string.Empty;
                string i_Net_Income_Change = string.Empty;
                string i_Net_Income_Per = string.Empty;
                string i_Net_Income_Per_Change = string.Empty;
                double nNetIncomeOffset = 0;
                double nNetIncomeOffset1 = 0;
                int i;
                int y;
                Enums.DbColumnType nColumnType = 0;
                int r;
                string s;
                double sum;

                i = iRowEnd;

                for (r = 1; r <= HeaderCollection.Count; r++)
                {
                    s = ((CellInfo)HeaderCollection[r - 1]).Name;
                    if ((string.Compare(s.ToUpper(), TEXT_ACCOUNT) != 0) && (string.Compare(s.ToUpper(), TEXT_DESCRIPTION) != 0))
                    {

                        y = ((CellInfo)HeaderCollection[r - 1]).Column;


                        nColumnType = (Enums.DbColumnType)(((CellInfo)HeaderCollection[r-1]).ColumnType);

                        // sum is reset to zero for each column before the helper receives it by
                        // ref.
                        sum = 0;

                        // The helper receives the column type, header name, header index r and
                        // GroupingID. It may change y, sum and the values carried between columns.
                        FillInNetIncomeRowExtracted(Sheet4, bApplyFormat, nUnderline, nColumnType, ref y, ref i_Net_Income, s, ref i_Net_Income_Per, ref i_Net_Income_Change, ref i_Net_Income_Per_Change, ref nNetIncomeOffset, ref nNetIncomeOffset1, i, r, ref sum,GroupingID);

                    }
                }
            }
            catch (Exception exc)
            {
                // Reports the exception through OnException and then rethrows it.
                PostSharp.Aspects.MethodExecutionArgs pse = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                pse.Exception = exc;
                AspectExceptionSupport.a308.OnException(pse);
                throw;

            }
        }
        #endregion

    }
}
