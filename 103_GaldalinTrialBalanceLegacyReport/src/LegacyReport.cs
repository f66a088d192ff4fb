/*
 * Shared base for the legacy trial-balance Excel reports. It keeps lazily created ordered
 * collections of header cells, journal-entry columns and formulas, plus a progress-bar factory,
 * while subclasses supply workbook refresh and row formatting. Static row helpers read and write
 * fixed columns through LegacyReportsGlobalVariables.oxlAPP: column 1 holds the row code, column 2
 * the tag, column 3 the row type and column 5 the base value. FillInNetIncomeRowExtracted formats
 * one net-income cell, then fills it with a formula, a blank, or revenue plus expense, depending
 * on the column type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.CompilerServices;
using Infrastructure.CrossCutting.Logging.Attributes;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using System.Globalization;
using Galdalin.TrialBalance.LegacyReports.Enums;

namespace Galdalin.TrialBalance.LegacyReports
{
    public abstract partial class LegacyReport : ILegacyReport
    {
        protected const int con_ColUID = 1;
        protected const string CONST_TAG_DESC = "Sum of Account Groups";


        /// <summary>
        /// Each report subclass implements this to rebuild its workbook for the given sheet type,
        /// property flag and ordered groups.
        /// </summary>
        public abstract void RefreshWB(Excel._Application myApp, int sheetType, bool isProperty, OrderedDictionary groups);

        private OrderedDictionary _oFormulaCollection;
        /// <summary>
        /// The getter creates an empty dictionary on first read, so assigning null only resets it
        /// to empty on the next read. Entries are read back as CellInfo by header position.
        /// </summary>
        protected OrderedDictionary HeaderCollection
        {
            get
            {
               return _oHeadercollection = _oHeadercollection ?? new OrderedDictionary();
            }
            set
            {
                _oHeadercollection = value;
            }
        }

        /// <summary>
        /// Like HeaderCollection, this never returns null and is created on first access.
        /// </summary>
        protected OrderedDictionary JeColumnCollection
        {
            
            get
            {
                return _oJeColumnCollection = _oJeColumnCollection ?? new OrderedDictionary();
            }
            set
            {
                _oJeColumnCollection = value;
            }
        }

        protected OrderedDictionary FormulaCollection
        {
            get
            {
                return _oFormulaCollection = _oFormulaCollection ?? new OrderedDictionary();
            }
            set
            {
                _oFormulaCollection = value;
            }
        }

        private OrderedDictionary _oHeadercollection;
        private OrderedDictionary _oJeColumnCollection;
        /// <summary>
        /// Kept as a factory so a new progress bar can be produced each time one is needed.
        /// </summary>
        protected readonly Func<IProgressBar> ProgressBarFactory;

        protected LegacyReport(Func<IProgressBar> progressBarFactory)
        {
            ProgressBarFactory = progressBarFactory;
            
        }

        /// <summary>
        /// The index i is 1-based, so i - 1 selects the matching CellInfo in HeaderCollection.
        /// Variance and work-paper columns are checked before the numeric test on sName, so their
        /// cells never reach the TBLink lookup.
        /// </summary>
        protected void FillInNetIncomeRowExtracted(Excel.Worksheet sheet4, bool bApplyFormat, int nUnderline, Enums.DbColumnType iColumnType, ref int iColumn, ref string sFormula, string sName,
                                                   ref string sColumn, ref string sAccount, ref string sLevel, ref double iRevenue, ref double iExpense, int iRow, int i,
                                                   ref double dbNumericTemp, int groupingId)
        {
            if (iColumnType == Enums.DbColumnType.VarianceColumnType)
            {
                // ProcessRowFormat may move iColumn, and the cell written below uses the column it
                // returns.
                ProcessRowFormat(sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat);

                // The stored formula is passed back through sFormula and converted for this row
                // and column before it is written.
                sFormula = ((CellInfo)HeaderCollection[i - 1]).Formula;

                ((Excel.Range)(sheet4.Cells[(object)iRow, (object)iColumn])).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, iColumn, sFormula);
            }
            else if (iColumnType == Enums.DbColumnType.WpRefColumnType)
            {
                ProcessRowFormat(sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline);

                ((Excel.Range)(sheet4.Cells[(object)iRow, (object)iColumn])).Formula = "";
            }
            else if(double.TryParse(sName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dbNumericTemp))
            {
                // This branch is reached only when sName parses as a number, and that number is
                // then used as the period mapping id.
                ProcessRowFormat(sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline);

                // The context is disposed when the using block ends, so the TBLink is read
                // entirely inside it.
                using (var dbBinder = Context.Instance)
                {
                    var tbLink = TrialBalance.BL.TBLink.TBLinkFactory.CreateTBLink(Galdalin.TrialBalance.BL.TBLink.TBLinkType.AccountClass, dbBinder.GetBinder(LegacyReportsGlobalVariables.binderGuid));
                    tbLink.TrialBalanceName = LegacyReportsGlobalVariables.TrialBalanceName;
                    tbLink.GroupingListIntID = groupingId;
                    tbLink.BalanceTypePeriodMappingIntID = int.Parse(sName);
                    // The same link is read twice, with Target switched between reads. For
                    // example, if "R" yields 1200 and "X" yields -800, the cell receives 400.
                    tbLink.Target = "R";
                    iRevenue = (double)(decimal)tbLink.Value;
                    tbLink.Target = "X";
                    iExpense = (double)(decimal)tbLink.Value;

                    ((Excel.Range)(sheet4.Cells[(object)iRow, (object)iColumn])).Formula = iRevenue + iExpense;

                }

            }

            
        }



        /// <summary>
        /// The row holding "*" in column 1 marks where data starts. If no such row is found, row 14
        /// is used instead.
        /// </summary>
        protected static int GetFirstDataRow(Worksheet oSheet)
        {
            int innRow = 14;
            var rng = LegacyReportsStaticFunctions.FindRowInColumn1(oSheet, 1, "*");
            if (rng == null)
                return innRow;
            return rng.Row;
        }

        /// <summary>
        /// This writes to the given sheet, while GetRowType reads column 3 through oxlAPP, so both
        /// must refer to the same sheet for a round trip.
        /// </summary>
        protected static void SetRowType(Worksheet sheet, int rowNumber, string rowType)
        {
            ((Excel.Range)(sheet.Cells[(object)rowNumber, (object)3])).Value2 = (object)rowType;
        }

        protected static string GetRowType(int rowNum)
        {
            // Convert.ToString turns an empty cell's null Value into an empty string, not null.
            return Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)rowNum, (object)3]).Value);
        }

        protected static string GetRowCode(int rowNumber)
        {
            return Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)rowNumber, (object)1]).Value);
        }

        protected static string GetRowTag(int rowNumber)
        {
            return Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)rowNumber, (object)2]).Value);
        }

        protected static string GetRowBaseValue(int iRow)
        {
            return Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)iRow, (object)5]).Value);
        }

        protected static void HideRow(int rowNumber)
        {
            SetRowHidden(rowNumber, true);
        }

        protected static void HideRows(int startRowNumber, int endRowNumber)
        {
            SetRowsHidden(startRowNumber, endRowNumber, true);
        }

        protected static void UnhideRow(int rowNumber)
        {
            SetRowHidden(rowNumber, false);
        }

        protected static void UnhideRows(int startRowNumber, int endRowNumber)
        {
            SetRowsHidden(startRowNumber, endRowNumber, false);
        }

        protected static void SetRowHidden(int rowNumber, bool hidden)
        {
            ((Excel.Range)(LegacyReportsGlobalVariables.oxlAPP.Rows[(object)rowNumber, Type.Missing])).Hidden = (object)hidden;
        }

        /// <summary>
        /// The range address is built as "start:end", for example 5 and 9 give "5:9", so a whole
        /// block of rows changes in a single call.
        /// </summary>
        protected static void SetRowsHidden(int startRowNumber, int endRowNumber, bool hidden)
        {
            ((Excel.Range)(LegacyReportsGlobalVariables.oxlAPP.Rows[(object)(startRowNumber.ToString() + ":" + endRowNumber.ToString()), Type.Missing])).Hidden = (object)hidden;
        }

        protected static bool IsRowHidden(int rowNumber)
        {
            return Convert.ToBoolean(((Excel.Range)(LegacyReportsGlobalVariables.oxlAPP.Rows[(object)rowNumber, Type.Missing])).Hidden);
        }

        /// <summary>
        /// Implementations format the cell and may advance iColumn. By default the underline is 0
        /// and zeros are shown.
        /// </summary>
        protected abstract
        void ProcessRowFormat(Excel.Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0,
                                            FormatShowZeroOrBlank eShowZeroOrBlank = FormatShowZeroOrBlank.ShowZero);
    }
}
