/*
 * Hides worksheet columns in the shared Excel application and sets up a selection and text format
 * before filtering. HideTBColumnsLS walks the header entries in order and hides the columns they
 * mark. SetFilter selects the data block below the headers and formats column B as text. Both
 * methods work on the global oxlAPP and return null.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Crypto;
using Galdalin.TrialBalance.BL.Security;
using Galdalin.TrialBalance.DAL.Security;
using Galdalin.TrialBalance.LegacyReports.CommonDummyClasses;
using Galdalin.TrialBalance.LegacyReports.DataSets.TrialsDSTableAdapters;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Walks the entries with a 1-based counter and reads each one at i - 1, so i is the
        /// entry's position and not its Column value.
        /// </summary>
        private object HideTBColumnsLS(OrderedDictionary oHeadercollection)
        {
            int i;
            object result;
            i = 1;
            while (i <= oHeadercollection.Count)
            {
                if (Convert.ToBoolean(((CellInfo)oHeadercollection[i - 1]).bHidden))
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)((CellInfo)oHeadercollection[i - 1]).Column]).Hidden = (object)true;
                }
                // When mBeginColHidden is set and the entry's Name converts to 1.0, its column is
                // hidden even if bHidden is false.
                if (mBeginColHidden && GaldalinConvert.ToDouble(((CellInfo)oHeadercollection[i - 1]).Name) == 1.0)
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)((CellInfo)oHeadercollection[i - 1]).Column]).Hidden = (object)true;
                    // Reads row 10 at column i, the loop position, and hides the column after the
                    // entry's Column when that cell is empty. For example, the third entry with
                    // Column 7 hides column 7, and also column 8 if cell (10, 3) is empty.
                    if (Strings.Len(Conversions.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)10, (object)i]).Text)) == 0)
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)(((CellInfo)oHeadercollection[i - 1]).Column + 1)]).Hidden = (object)true;
                    }
                }
                i = checked(i + 1);
            }
            // Always returns null.
            result = default;
            return result;
        }
        
        private object SetFilter()
        {
            object result;
            checked
            {
                // Selects A12 to column E of the row after Sheet1Bottom, so a Sheet1Bottom of 40
                // gives A12:E41. A failure is traced and then swallowed, so the format step still
                // runs.
                try
                {
                    ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(object)((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)12, (object)1]), (object)((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(object)(Sheet1Bottom + 1), (object)5])].Select();
                }
                catch (Exception ex1)
                {
                    ProjectData.SetProjectError(ex1);
                    Exception ex = ex1;
                    GaldalinTrace.WriteException(ex);
                    ProjectData.ClearProjectError();
                }
                // The "@" format makes Excel treat the values in column B as text.
                try
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)"B"]).NumberFormat = "@";
                }
                catch (Exception ex3)
                {
                    ProjectData.SetProjectError(ex3);
                    Exception ex2 = ex3;
                    GaldalinTrace.WriteException(ex2);
                    ProjectData.ClearProjectError();
                }
                result = default;
            }
            return result;
        }
    }
}
