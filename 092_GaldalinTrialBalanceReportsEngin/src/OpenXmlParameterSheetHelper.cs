/*
 * Locates the parameter worksheet by a sheet name read once from resources, returning null when
 * the workbook has no sheet with that name.
 */
using System;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Resources;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    class OpenXmlParameterSheetHelper
    {
        /// <summary>
        /// Read from resources once, when the class is first used.
        /// </summary>
        private static readonly String ParameterSheetName = ResourceHelper.GetString("ParameterSheetName");

        public static WorksheetPart GetParameterSheet(SpreadsheetDocument workbook)
        {
            return workbook.GetWorkSheetpart(ParameterSheetName);
        }
    }
}
