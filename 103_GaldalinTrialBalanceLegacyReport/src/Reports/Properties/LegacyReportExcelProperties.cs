/*
 * Reads report settings and layout from an Excel workbook through Excel automation. The
 * constructor starts a hidden-prompt Excel instance and opens the file read-only, and every reader
 * method then queries that one workbook. GetDocumentProperties reads custom document properties by
 * late binding, while GetGrouping, GetGroups and GetIncludedColumns read fixed cells on the first
 * and fourth sheets. Dispose closes the workbook without saving and quits Excel, so callers must
 * dispose the object once they have finished reading.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports.Reports.Properties
{
    public class LegacyReportExcelProperties : IDisposable
    {
        /// <summary>
        /// Both COM references are set by the constructor and cleared by Dispose; after disposal
        /// every reader call fails or returns its fallback value.
        /// </summary>
        private Application _excelApp;
        private Workbook _workbook;

        public LegacyReportExcelProperties(string fileName)
        {
            try
            {
                // Validation happens before Excel is started, so a bad path never launches an
                // Excel process.
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    throw new Exception("Empty file name");
                }
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("Could not find file");
                }

                // Turning off alerts and link-update prompts keeps Open from stopping on a dialog
                // that nobody can answer.
                _excelApp = new Application
                {
                    DisplayAlerts = false,
                    AskToUpdateLinks = false
                };

                // The third argument opens the file read-only and the fifth passes a fixed
                // password string; every other optional parameter is Type.Missing.
                _workbook = _excelApp.Workbooks.Open(fileName,
                    Type.Missing,
                    true, // ReadOnly
                    Type.Missing,
                    "NoSystem", // Password
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing);
            }
            catch (Exception exception)
            {
                // If Open throws after Excel has started, Dispose quits that instance before the
                // exception is rethrown, so a failed construction leaves no Excel process behind.
                Dispose();
                throw;
            }
        }
        public IExcelDocumentProperties GetDocumentProperties()
        {
            try
            {
                var wokrPaperGuid = Guid.Empty;
                // A missing property comes back as an empty string, so TryParse fails and the
                // value stays Guid.Empty instead of throwing.
                Guid.TryParse(GetDocumentProperty("Workpaper GUID", typeof(string)).ToString(), out wokrPaperGuid);
                var tbGuid = Guid.Empty;
                Guid.TryParse(GetDocumentProperty("TBGUID", typeof(string)).ToString(), out tbGuid);

                // A missing boolean property comes back as null, so the matching nullable setting
                // is left unset rather than false.
                return new ExcelDocumentProperties
                {
                    Settings = new Settings()
                    {
                        HideEmptyGroups = (bool?)GetDocumentProperty("bHideEmptyGroups", typeof(bool)),
                        HideEmptyAccounts = (bool?)GetDocumentProperty("bHideEmptyAccounts", typeof(bool)),
                        PrintAsBlackAndWhite = (bool?)GetDocumentProperty("bPrintASBlackWhite", typeof(bool)),
                        ShowWorkpaperReference = (bool?)GetDocumentProperty("bShowWPRef", typeof(bool)),
                        IncludeSumAg = (bool?)GetDocumentProperty("bIncludeSumAG", typeof(bool)),
                        IncludeNetIncome = (bool?)GetDocumentProperty("bIncludeNetIncome", typeof(bool))
                    },
                    WorkpaperType = GetDocumentProperty("Workpaper Type", typeof(string)).ToString(),
                    WorkpaperGuid = wokrPaperGuid,
                    IncludeAll = (bool?)GetDocumentProperty("bIncludeAll", typeof(bool)),
                    TbGuid = tbGuid
                };
            }
            catch (Exception exception)
            {
                
            }
            // Any failure while building the result yields null, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Finds the named custom property and converts its Value to the requested type; a property
        /// that is absent gives an empty string for string requests and null for anything else.
        /// </summary>
        private object GetDocumentProperty(string propertyName, Type type)
        {
            object value;
            try
            {
                object customProperties = _workbook.CustomDocumentProperties;
                Type custPropsType = customProperties.GetType();
                object custProp;
                Type custPropType;
                try
                {
                    // Item and Value are called by reflection on the late-bound
                    // CustomDocumentProperties collection, and a name that is not present makes
                    // Item throw.
                    custProp = custPropsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty,
                        null, customProperties, new object[] { propertyName });
                    custPropType = custProp.GetType();
                    value = custPropType.InvokeMember("Value",
                        System.Reflection.BindingFlags.GetProperty, null,
                        custProp, new object[] { });
                }
                catch(Exception ex)
                {
                    switch (type.Name)
                    {
                        case "String": return string.Empty;
                        default: return null;
                    }
                }
                // ChangeType is only reached when the property exists, so a value that cannot be
                // converted, such as the text "yes" for a bool, throws to the caller.
                return Convert.ChangeType(value, type);
            } catch(Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the raw Value of one cell, or null if the sheet or the cell cannot be read.
        /// </summary>
        private object GetCellData(int sheetIndex, int row, string column)
        {
            try
            {
                Worksheet worksheet = _workbook.Sheets[sheetIndex];
                return worksheet.Cells[row, column].Value;
            }
            catch (Exception exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Reads the grouping number from cell E8 on the first sheet. An empty cell returns -1, but
        /// text that is not a number returns 0, because TryParse overwrites its out argument when
        /// it fails.
        /// </summary>
        public int GetGrouping()
        {
            const string CELL_GROUPING = "E";
            try
            {
                const int index = 1;
                const int row = 8;

                var grouping = -1;
                var groupingData = GetCellData(index, row, CELL_GROUPING);
                if(groupingData != null)
                {
                    int.TryParse(groupingData.ToString(), out grouping);
                }
                return grouping;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        public List<string> GetGroups()
        {
            const int SHEET_INDEX = 1;
            const int START_ROW = 12;
            const string CELL_GROUP_COLUMN = "B";
            try
            {
                var worksheet = (Worksheet)_workbook.Sheets[SHEET_INDEX];
                var workSheetGroups = new List<string>();
                // Jumps up from the last row of the sheet to the last non-empty cell in column B;
                // for example, if B20 is the lowest filled cell, rows 12 through 20 are scanned.
                var lastRow = worksheet.Range[$"{CELL_GROUP_COLUMN}{worksheet.Rows.Count}"].End[XlDirection.xlUp].Row;
                for (var currentRow = START_ROW; currentRow <= lastRow; currentRow++)
                {
                    // Text is the displayed string of the cell, so blank rows are skipped and only
                    // visible group names are collected, in sheet order.
                    if (string.IsNullOrWhiteSpace(worksheet.Cells[currentRow, CELL_GROUP_COLUMN].Text))
                    {
                        continue;
                    }
                    else
                    {
                        workSheetGroups.Add(worksheet.Cells[currentRow, CELL_GROUP_COLUMN].Text);
                    }
                }
                
                return workSheetGroups;
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Scans the fourth sheet from column G to the right. For each column, rows 9 to 13 hold
        /// the formula, main value, abbreviation, period and rounding value. Scanning stops at the
        /// first column whose row 10 reads "-1".
        /// </summary>
        public OrderedDictionary GetIncludedColumns()
        {
            try
            {
                const int row = 10;
                var currentCol = 7;
                var resultDic = new OrderedDictionary();
                var worksheet = (Worksheet)_workbook.Sheets[4];
                while (Convert.ToString(worksheet.Cells[row, currentCol].Value) != "-1")
                {
                    string formula = Convert.ToString(worksheet.Cells[row - 1, currentCol].Value);
                    string currentMainValue = Convert.ToString(worksheet.Cells[row, currentCol].Value);
                    string abbrev = Convert.ToString(worksheet.Cells[row + 1, currentCol].Value);
                    string periodValue = Convert.ToString(worksheet.Cells[row + 2, currentCol].Value);
                    string roundingValue = Convert.ToString(worksheet.Cells[row + 3, currentCol].Value);

                    worksheet.Cells[1, 5].EntireColumn.NumberFormat = "@";

                    // The Account and Description columns are part of the layout but are not data
                    // columns, so they are skipped.
                    if(currentMainValue == "Account" || currentMainValue == "Description")
                    {
                        currentCol++;
                        continue;
                    }

                    // Only columns whose row 10 value parses as a number are added to the result;
                    // other non-numeric headers are passed over.
                    if(Double.TryParse(currentMainValue, NumberStyles.Any,
                                        CultureInfo.CurrentCulture.NumberFormat, out double mainNumber))
                    {
                        var cellInfo = new CellInfo
                        {
                            Column = currentCol,
                            Name = currentMainValue,
                            Abbrev = abbrev
                        };
                        if (formula?.Contains("DIF") == true)
                        {
                            cellInfo.ColumnType = ColumnType.ForcedBalanceColumn;
                            cellInfo.Formula = formula;
                        }
                        if (abbrev.Contains("% VAR"))
                        {
                            double.TryParse(roundingValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out double result);
                            // A percentage threshold is stored multiplied by 100, so a rounding
                            // value of 0.05 becomes "5"; a value of zero, or one that fails to
                            // parse, becomes an empty string.
                            cellInfo.VarienceThreshold = Math.Abs(result * 100).Equals(0) ? "" : (result * 100).ToString(NumberFormatInfo.InvariantInfo);
                        }
                        if (abbrev.Contains("$ VAR"))
                        {
                            double.TryParse(roundingValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out double result);
                            // A dollar threshold is kept as given, so 250 becomes "250", and zero
                            // gives an empty string.
                            cellInfo.VarienceThreshold = Math.Abs(result).Equals(0) ? "" : result.ToString(NumberFormatInfo.InvariantInfo);
                        }

                        if (!string.IsNullOrWhiteSpace(periodValue))
                        {
                            cellInfo.Period = periodValue;
                        }

                        // Str puts a leading space before positive numbers, so column 7 becomes "
                        // 7" and then "7" after Trim. The key is the column number as text, and
                        // the OrderedDictionary keeps the columns in left-to-right order.
                        resultDic.Add(Conversion.Str(currentCol).Trim().ToLower(), cellInfo);
                    }

                    currentCol++;
                }
                return resultDic;
            } catch(Exception ex)
            {
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                // Passing false closes the workbook without saving. Both calls use
                // null-conditional access, so Dispose also works after a partial construction or
                // when it is called a second time.
                _workbook?.Close(false, Type.Missing, Type.Missing);
                _excelApp?.Quit();
            }
            catch (Exception exception)
            {
                // Failures during shutdown are only written to the console, so Dispose never
                // throws.
                System.Console.WriteLine(exception);
            }
            finally
            {
                // Clearing the fields in finally drops the COM references even when Close or Quit
                // fails, before RunGC is called.
                _workbook = null;
                _excelApp = null;
                GarbageCollection.RunGC();
            }
        }
    }
}
