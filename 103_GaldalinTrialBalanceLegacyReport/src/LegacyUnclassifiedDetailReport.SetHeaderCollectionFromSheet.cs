/*
 * Reads the report's header band from the active Excel sheet into lookup collections, then drives
 * the processing of the trial-balance sheet. SetHeaderCollectionFromSheet starts at column 5 and
 * moves right, reading a formula from row 9, a column ID from row 10 and an abbreviation from row
 * 11, until row 10 holds "-1". Each numeric ID that is found in the "Columns" table becomes a
 * CellInfo in HeaderCollection, keyed by its column number. Account-balance columns are also
 * copied into JeColumnCollection, and g_oDicColumnType maps each ID to its type. ProcessLSinTB
 * runs the group-sheet pass and, for refresh status 2, the JE and WU passes, then stores the group
 * pass's return value in _sheet1Bottom.
 */
using System;
using System.Collections.Specialized;
using System.Data.OleDb;
using Galdalin.Common.UpgradeHelpers.VB6;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using CultureInfo = System.Globalization.CultureInfo;
using DialogResult = System.Windows.Forms.DialogResult;
using GaldalinConvert = Galdalin.CommonLibrary.GaldalinConvert;
using Scripting;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private void SetHeaderCollectionFromSheet(_Application myApp)
        {
            OrderedDictionary oParaHeader = default;
            string strColumn;
            string strAbbrev;
            string sFormula;
            int R;
            double x;
            string sTableName;
            TBSearchResult oTableQueryResult;
            CellInfo oTempHeaderEleX;
            Guid gCol;
            object rs;
            object strTemp;

            strColumn = string.Empty;
            strAbbrev = string.Empty;
            sFormula = string.Empty;

            // The application is stored globally so that routines reading oxlAPP work against this
            // same Excel instance.
            LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;

            // Both collections are rebuilt on every call, so headers from an earlier sheet never
            // carry over.
            HeaderCollection = new OrderedDictionary();
            JeColumnCollection = new OrderedDictionary();

            g_oDicColumnType = new Dictionary();

            // Header scanning starts at column 5; earlier columns are never read.
            R = 5;

            // Column 5 is set to text format ("@") so Excel keeps values entered there as text
            // instead of converting them.
            if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat) != "@")
            {
                LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat = "@";
            }

            // get header from worksheet
            while (true)
            {
                sFormula = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[9, R].Value);
                strColumn = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, R].Value);
                strAbbrev = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[11, R].Value);

                // A "-1" in row 10 is the only stop condition; the loop reads column after column
                // until it meets one.
                if (strColumn == "-1")
                {
                    oParaHeader = HeaderCollection;
                    break;
                }
                else
                {
                    // Account and Description columns are passed over, but R still advances for
                    // them and for any non-numeric header text.
                    if (strColumn != "Account" && strColumn != "Description")
                    {
                        x = 0;
                        // check if intial value is number or not

                        //if no numeric value static text column so skip this step add input as it is. 
                        if ((double.TryParse(strColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out x)) == true)
                        {
                            // get column(attribute) from "Columns" table. 
                            sTableName = "Columns";

                            // The row-10 value is parsed and looked up by PrimaryKey; for example,
                            // "12" searches key 12. A null result means the ID is not in the
                            // table, and the column is skipped.
                            oTableQueryResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sTableName, "PrimaryKey", GaldalinConvert.ToInt32(strColumn), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                            //it column exists in table
                            if (oTableQueryResult != null)
                            {
                                oTempHeaderEleX = null;

                                // Account-balance columns go into JeColumnCollection under a fresh
                                // GUID key, so repeated IDs never collide there; they are still
                                // added to HeaderCollection below.
                                if (oTableQueryResult.Type == (int)ColumnType.AccountBalance)
                                {
                                    oTempHeaderEleX = new CellInfo
                                    {
                                        //add column into JE header collection
                                        Column = R,
                                        Name = strColumn,
                                        Abbrev = strAbbrev
                                    };
                                    gCol = Guid.NewGuid();
                                    JeColumnCollection.Add(key: gCol.ToString(), oTempHeaderEleX);
                                }

                                // AbbrevTag joins the abbreviation and the ID; for example,
                                // abbreviation "PY" with ID "12" gives "PY[12]".
                                oTempHeaderEleX = new CellInfo
                                {
                                    Column = R,
                                    Name = strColumn,
                                    Abbrev = strAbbrev,
                                    AbbrevTag = strAbbrev + "[" + strColumn + "]"
                                };

                                // A row-9 formula containing "DIF" takes priority over the table
                                // type, so the column becomes Difference even if the table says
                                // Ratio; only this branch keeps the formula.
                                if ((sFormula != null) && (sFormula.IndexOf("DIF") >= 0))
                                {
                                    oTempHeaderEleX.ColumnType = (int)ColumnType.Difference;
                                    oTempHeaderEleX.Formula = sFormula;
                                }
                                else if (oTableQueryResult.Type == (int)ColumnType.Ratio)
                                {
                                    oTempHeaderEleX.ColumnType = (int)ColumnType.Ratio;
                                }
                                else
                                {
                                    oTempHeaderEleX.ColumnType = oTableQueryResult.Type;
                                    oTempHeaderEleX.Formula = null;
                                }
                                // Conversion.Str puts a leading space before positive numbers, so
                                // Trim is needed; column 7 gives key "7". Keys stay unique because
                                // R only grows.
                                HeaderCollection.Add(key: Conversion.Str(R).Trim().ToLower(), oTempHeaderEleX);

                                strTemp = strColumn;
                                // Only the first type seen for an ID is recorded; later columns
                                // with the same ID don't overwrite it.
                                if (!g_oDicColumnType.Exists(ref strTemp))
                                {
                                    strTemp = strColumn;
                                    rs = oTableQueryResult.Type;
                                    g_oDicColumnType.Add(ref strTemp, ref rs);
                                }
                            }

                            oTableQueryResult = null;
                        }
                    }
                    R++;
                }
            }
        }

        private object ProcessLSinTB(int iType, bool NoTBLinks, int iRefreshStatus)
        {
            object functionReturnValue = default;
            int x;

            x = 14;

            // The group-sheet pass's return value replaces the 14 assigned above and is what ends
            // up in _sheet1Bottom.
            x = ProcessLSinTBGroupSheet2();

            // Only status 2 also runs the JE pass and then the WU pass; any other value skips
            // both.
            switch (iRefreshStatus)
            {
                case 2:
                    ProcessJEinTB(false);

                    ProcessWUinTB();
                    break;
            }

            _sheet1Bottom = x;

            {
                // The method always returns null; callers get its effects through _sheet1Bottom
                // and the passes it runs.
                functionReturnValue = null;
            }

            return functionReturnValue;
        }
    }
}
