/*
 * Declares one contract: refresh a workbook through an Excel application, given a sheet type,
 * property flag and ordered groups.
 */
using System.Collections.Specialized;
using Microsoft.Office.Interop.Excel;

using _Application = Microsoft.Office.Interop.Excel._Application;

namespace Galdalin.TrialBalance.LegacyReports
{

    public interface ILegacyReport
    {
        void RefreshWB(_Application myApp, int sheetType, bool isProperty, OrderedDictionary groups);
    }
}
