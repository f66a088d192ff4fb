using Galdalin.CommonLibrary.Office.OpenXml;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TBExceptionHandler;

namespace Galdalin.TrialBalance.BL.Office.OpenXml
{
    /// <summary>
    /// Refreshes the TB links and Name Date Links in an OpenXml Excel spreadsheet
    /// </summary>
    public class OpenXmlExcelRefresher
    {
        /// <summary>
        /// Refreshes the TB links and Name Date Links in the temporary OpenXml spreadsheet
        /// </summary>
        /// <param name="binder"></param>
        /// <param name="workpaperGuid"></param>
        /// <param name="temporaryFilePath"></param>
        [ExceptionHandling]
        public void Refresh(IBinderEntity binder, WorkpaperGuid workpaperGuid, string temporaryFilePath)
        {
            // Open the OpenXml spreadsheet
            using (var spreadsheet = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(temporaryFilePath, true))
            {
                // foreach cell containing a formula
                foreach (var formulaCell in spreadsheet.WorkbookPart.GetFormulaCells())
                {
                    string formula = formulaCell.GetFormula();

                    // Only formulas that contain a TBLink call are rewritten; every other formula
                    // cell keeps its text unchanged.
                    if (formula.Contains("TBLink("))
                    {
                        // Handles both simple and compound TBLinks - this could contain multiple links...
                        var tbLinks = TBLinkFactory.CreateTBLinks(formula, binder, out IList<string> parameters);
                        var newFormula = new StringBuilder();

                        for (int i = 0; i < tbLinks.Count; i++)
                        {
                            // The parameters list holds the literal text around each link, one
                            // entry more than the links themselves. A segment ending in "!" has
                            // its trailing "[...]" reference cut off, so a prefix like
                            // "Sheet1[x]!" becomes "Sheet1" before the link value is appended.
                            var parameter = parameters[i].EndsWith("!") ? parameters[i].Substring(0, parameters[i].LastIndexOf("[")) : parameters[i];
                            newFormula.Append(parameter);
                            newFormula.Append(tbLinks[i].Value);
                        }
                        // The final segment is the text that follows the last link, which closes
                        // the rebuilt formula.
                        newFormula.Append(parameters.Last());

                        formulaCell.SetFormula(newFormula.ToString());
                    }
                }
                // Force a calculation on Load
                spreadsheet.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                // Cached results would still show the old values, so Excel is made to recalculate
                // the entire workbook the next time it opens the file.
                spreadsheet.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;
            }
        }
    }
}
