/*
 * Rearranges and prunes the columns of an Excel report sheet so that they match the numeric-named
 * entries in _oColumnCollection. A first pass inserts header entries for collection items that
 * have no position on the sheet. A second pass cuts each item's column, or its boundary span, and
 * moves it to a running target column that starts at GetStartCol. A final scan of the header row
 * removes matched items from the collection and deletes sheet columns that match none. The pass
 * ends by autofitting columns and recolouring two header bands. The collection is consumed by that
 * scan, so callers see it shrink.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListBar;
using DevExpress.XtraEditors;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Aspects.Configuration;
using PostSharp.Aspects.Internals;
using PostSharp.Extensibility;
using PostSharp.Reflection;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using UpgradeHelpers.VB6.Utils;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.ADO;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using TBServicesAPILib;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
    {
        /// <summary>
        /// Reorders and prunes sheet columns against _oColumnCollection, using iType only to choose
        /// the start column through GetStartCol.
        /// </summary>
        private void SysColumns(int iType, Microsoft.Office.Interop.Excel._Application excelApp)
        {
            try
            {
                string currV = string.Empty;
                int insertCount = 0;
                int x = 0;
                string logLetter = string.Empty;
                TBSearchResult searchResult = null;
                int endCol = 0;
                int nextCol = 0;
                int prevCol = 0;
                bool bHit = true;
                // Starting column for the final header scan; the scan keeps this value only when
                // no collection entry has a numeric name.
                double cell = 6;
                excelApp.ScreenUpdating = false;
                // Running target column. Each moved column or span lands here, and the target then
                // advances past it.
                double cols = this.GetStartCol(iType);
                for (int i = 1; i <= this._oColumnCollection.Count; ++i)
                {
                    double saveCols = 0;
                    // Only entries whose Name parses as a number under the current culture take
                    // part; "Account" and "Description" are excluded by name.
                    if (System.Convert.ToString(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name) != "Account" && System.Convert.ToString(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name) != "Description" && double.TryParse(System.Convert.ToString(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out saveCols))
                    {
                        cell = this.GetColumnPosition(this._oColumnCollection[i - 1]);
                        if (cell <= 0)
                        {
                            // A non-positive position is treated as absent from the sheet, so a
                            // header entry is inserted for the item relative to the current start
                            // column.
                            insertCount += this.InsertRowAtHeader((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1], iType, System.Convert.ToInt32(cols));
                        }
                    }
                }
                ((Range)excelApp.Columns[cols, Type.Missing]).Select();

                for (int i = 1; i <= this._oColumnCollection.Count; ++i)
                {
                    double saveCols = 0;
                    if (double.TryParse(System.Convert.ToString(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out saveCols))
                    {
                        string tableName = "Columns";
                        // Looks up the item in the Columns table by its Name converted to an
                        // integer. The row's Type, or 0 when the lookup finds nothing, decides
                        // below whether the column is moved.
                        searchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", Galdalin.CommonLibrary.GaldalinConvert.ToInt32(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name), Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gTrialBalanceIntID2, Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gConnectionObject2);
                        int type = 0;
                        if (searchResult != null)
                        {
                            type = searchResult.Type;
                        }
                        else
                        {
                            type = 0;
                        }
                        cell = this.GetColumnPosition(this._oColumnCollection[i - 1]);
                        logLetter = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.NumToXlLetter(System.Convert.ToInt32(cell)).Trim();

                        if (cell > 0)
                        {
                            // Columns of type 5 stay in place. They set x to -1, which leaves the
                            // target column unchanged.
                            if (type != 5)
                            {
                                ((Range)excelApp.Columns[cell, Type.Missing]).Select();
                                logLetter = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.NumToXlLetter(System.Convert.ToInt32(cell)).Trim();

                                prevCol = System.Convert.ToInt32(cell);
                                nextCol = System.Convert.ToInt32(cell);
                                // When a lookup row exists, or the name is 72 or 73,
                                // FindBoundryStr widens prevCol and nextCol to a multi-column span
                                // and returns its letter range. Otherwise the single column at
                                // cell is cut.
                                if ((searchResult != null))
                                {
                                    logLetter = this.FindBoundryStr(System.Convert.ToInt32(cell), ref prevCol, ref nextCol);
                                }
                                else if (System.Convert.ToDouble(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name) == 72.0 || System.Convert.ToDouble(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[i - 1]).Name) == 73.0)
                                {
                                    logLetter = this.FindBoundryStr(System.Convert.ToInt32(cell), ref prevCol, ref nextCol);
                                }
                                ((Range)excelApp.Columns[logLetter, Type.Missing]).Select();
                                // Width of the span minus one; for example, prevCol 7 and nextCol
                                // 9 give x = 2.
                                x = nextCol - prevCol;
                                ((Range)excelApp.Selection).Cut(Type.Missing);

                                // If the target already lies inside the cut span, the block is
                                // already in place. Otherwise, inserting at the target with a
                                // pending cut moves the cut columns there and shifts the others
                                // right.
                                if (!((cols >= prevCol) && (cols <= nextCol)))
                                {
                                    logLetter = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.NumToXlLetter(System.Convert.ToInt32(cols)).Trim();
                                    ((Range)excelApp.Columns[logLetter, Type.Missing]).Insert((Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight), Type.Missing);
                                    ((Range)excelApp.Columns[logLetter, Type.Missing]).Select();
                                }
                            }
                            else
                            {
                                x = -1;
                            }

                            // The target advances by the span width. With cols 5 and x = 2 it
                            // becomes 8; a single column gives 6; type 5 gives x = -1, leaving 5.
                            cols = cols + x + 1;
                            cell = cols;
                            x = 0;
                            logLetter = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.NumToXlLetter(System.Convert.ToInt32(cols)).Trim();

                            // A header value of "-1" marks the end of the report columns, so no
                            // further items are placed.
                            if (System.Convert.ToString(((Range)excelApp.Cells[con_RowHeader, cols]).get_Value(Type.Missing)) == "-1")
                            {
                                break;
                            }
                        }

                        logLetter = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.NumToXlLetter(System.Convert.ToInt32(cols)).Trim();
                    }
                }
                // Walks the header row from the last target position to the "-1" marker, stopping
                // at column 255 at the latest, and records the stop column as endCol.
                while (true)
                {
                    currV = System.Convert.ToString(((Range)excelApp.Cells[con_RowHeader, cell]).get_Value(Type.Missing));
                    if (currV == "-1" || cell > 255)
                    {
                        endCol = System.Convert.ToInt32(cell);
                        break;
                    }
                    double isLik = 0;
                    if ((currV != "Account") && (currV != "Description") && double.TryParse(currV, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out isLik))
                    {
                        bHit = true;
                        // bHit stays true only when no collection entry has the same name as this
                        // header.
                        for (int k = 1; k <= this._oColumnCollection.Count; ++k)
                        {
                            if (System.Convert.ToString(((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[k - 1]).Name) == currV)
                            {
                                if (StringsHelper.ToDoubleSafe(currV) == 72 || StringsHelper.ToDoubleSafe(currV) == 73)
                                {
                                    // Names 72 and 73 can occur more than once, so they match only
                                    // when the entry's Formula equals the displayed text in row 9
                                    // of this column.
                                    if (((Galdalin.TrialBalance.LegacyReports.CellInfo)this._oColumnCollection[k - 1]).Formula == ((Range)excelApp.Cells[9, cell]).Text.ToString())
                                    {
                                        // Removing the matched entry means it is consumed once. A
                                        // second sheet column with the same name then finds no
                                        // match and is deleted.
                                        this._oColumnCollection.RemoveAt(k - 1);
                                        bHit = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    this._oColumnCollection.RemoveAt(k - 1);
                                    bHit = false;
                                    break;
                                }
                            }
                        }

                        if (bHit)
                        {
                            double whichOne = 0;
                            if (double.TryParse(currV, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out whichOne))
                            {
                                // An unmatched column is deleted together with a companion column.
                                // The companion is the column to its left if that header contains
                                // "UQ"; otherwise it is the column two to the left if that header
                                // contains "ID".
                                if (((Range)excelApp.Cells[con_RowHeader, cell - 1]).Text.ToString().IndexOf("UQ") >= 0)
                                {
                                    ((Range)excelApp.Columns[cell - 1, Type.Missing]).Delete(Missing.Value);
                                    // Deletion shifts columns left, so the index steps back once
                                    // for each column removed.
                                    --cell;
                                }
                                else
                                {
                                    if (((Range)excelApp.Cells[con_RowHeader, cell - 2]).Text.ToString().IndexOf("ID") >= 0)
                                    {
                                        ((Range)excelApp.Columns[cell - 2, Type.Missing]).Delete(Missing.Value);
                                        --cell;
                                    }
                                }
                                ((Range)excelApp.Columns[cell, Type.Missing]).Delete(Missing.Value);
                                // Together with the ++cell below, this makes the loop re-read the
                                // index that now holds the column to the right of the deleted one.
                                --cell;
                            }
                        }
                    }
                    ++cell;
                }

                // endCol is the column of the "-1" marker or the first column past 255, so the
                // autofit covers every column scanned.
                this.AutoFitColumn(1, endCol);
                if (endCol > 1)
                {
                    // Rows 11–12 and 1–4, from column 5 up to the column before endCol, first lose
                    // any fill. They then receive the palette fill and font indexes set below.
                    excelApp.Range[(Range)excelApp.Cells[11, 5], (Range)excelApp.Cells[12, endCol - 1]].Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);
                    excelApp.Range[(Range)excelApp.Cells[1, 5], (Range)excelApp.Cells[4, endCol - 1]].Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);

                    excelApp.Range[(Range)excelApp.Cells[11, 5], (Range)excelApp.Cells[12, endCol - 1]].Interior.SetColorIndexSafely(11);

                    excelApp.Range[(Range)excelApp.Cells[11, 5], (Range)excelApp.Cells[12, endCol - 1]].Font.SetColorIndexSafely(2);

                    excelApp.Range[(Range)excelApp.Cells[1, 5], (Range)excelApp.Cells[4, endCol - 1]].Interior.SetColorIndexSafely(15);

                    excelApp.Range[(Range)excelApp.Cells[1, 5], (Range)excelApp.Cells[4, endCol - 1]].Font.SetColorIndexSafely(56);
                }

            }
            catch (System.Exception exception)
            {
                // The exception is handed to the trace handler, and then rethrown with its
                // original stack.
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exception;
                PostSharp.ImplementationDetails_10a9015c.ExceptionTraceAspectHolder1.ExceptionTraceAspect4163.OnException(args);
                throw;
            }
        }
    }
}
