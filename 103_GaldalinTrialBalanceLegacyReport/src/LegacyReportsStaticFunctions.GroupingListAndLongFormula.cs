/*
 * Reads values from the active Excel workbook for the legacy reports. It gets the grouping list ID
 * from the first sheet, either from a pivot table's UID field or from a fixed cell. It reads a
 * boolean custom document property with a fallback. It adds up the cell values named in a formula
 * string made only of "+" terms.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Enums;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Constants;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using System;
using System.Globalization;
using System.Linq;


using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using Galdalin.CommonLibrary.Forms;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Constants;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BLO_Validations;
using Galdalin.TrialBalance.DAL;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI.Office;
using Galdalin.TrialBalance.DAL.ManagerFactory;
using Galdalin.TrialBalance.LegacyReports.WinformsColumnMapping;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {

        /// <summary>
        /// Returns -1 when no ID is found. It also returns -1 when reading fails, after the error
        /// is traced and shown to the user in a message box.
        /// </summary>
        public static int GetGroupingListIDFromSheet1()
        {
            int GetGroupingListIDFromSheet1 = default;
            try
            {
                // Setting -1 before any Excel access means a failure at any later step still
                // returns -1.
                GetGroupingListIDFromSheet1 = -1;
                if (IsPivotTableExist("PivotTable1"))
                {
                    // When the pivot table exists, the ID is the value of the first item of its
                    // UID field.
                    GetGroupingListIDFromSheet1 = GaldalinConvert.ToInt32(((PivotItem)((PivotField)((PivotTable)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1].PivotTables("PivotTable1")).PivotFields("UID")).PivotItems(1)).Value);
                }
                else
                {
                    // Cells[8, 5] is row 8, column E. The displayed Text is used, not the
                    // underlying value.
                    if (((Range)LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5]).Text.ToString() == string.Empty)
                    {
                        GetGroupingListIDFromSheet1 = -1;
                    }
                    else
                    {
                        // Non-numeric text makes Convert.ToInt32 throw. The catch block then
                        // leaves the result at -1.
                        GetGroupingListIDFromSheet1 = Convert.ToInt32(Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5]).Text));
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return GetGroupingListIDFromSheet1;
        }
        /// <summary>
        /// DefaultValue is returned only when reading the property throws. A null workbook or a
        /// missing property gives false instead.
        /// </summary>
        internal static bool GetCDPropertyWithDefault(Workbook oWB, string sKey, bool DefaultValue)
        {
            bool GetCDPropertyWithDefault = default;
            if (oWB == null)
            {
                GetCDPropertyWithDefault = false;
            }
            else
            {
                try
                {
                    if (Find_WorkbookCustomDocProperty(oWB, sKey))
                    {
                        GetCDPropertyWithDefault = InteropCDPHelper.GetWorkbookCdpAsBool(oWB, sKey);
                    }
                    else
                    {
                        GetCDPropertyWithDefault = false;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    GetCDPropertyWithDefault = DefaultValue;
                }
            }
            return GetCDPropertyWithDefault;
        }
        /// <summary>
        /// Only handles formulas built from cell references joined by "+". For example, "=A1+B2" is
        /// split into "A1" and "B2". If A1 holds 3 and B2 holds "x", the result is 3, because terms
        /// that don't parse are skipped.
        /// </summary>
        internal static double EvaluateLongFormula(Worksheet Sheet4, string sFormula)
        {
            double EvaluateLongFormula = default;

            // Step 1: Split and clean up formula terms
            var terms = sFormula.Split(new[] { '=', '+' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(s => s.Trim())
                                .Where(s => !string.IsNullOrEmpty(s))
                                .ToList();

            foreach (string term in terms)
            {
                // Step 2: Get cell reference range
                Range range = Sheet4.Range[term];

                // Step 3: Extract value
                string cellValue = Convert.ToString(range.Value2);
                double numericValue;
                // NumberStyles.Any with the current culture also accepts thousands separators,
                // currency symbols and parentheses.
                if (double.TryParse(cellValue, NumberStyles.Any, CultureInfo.CurrentCulture, out numericValue))
                {
                    EvaluateLongFormula += numericValue;
                }
            }

            return EvaluateLongFormula;
        }        
    }
}
