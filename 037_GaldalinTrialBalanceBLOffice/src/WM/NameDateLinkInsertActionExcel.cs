/*
 * Writes an Excel formula into a cell that calls a worksheet function named by fieldName, then
 * applies dateFormat as the cell's number format. When the format contains the "zzzz" marker, the
 * formula instead joins two TEXT results with " and ": the field formatted with dateFormat, and a
 * partner value formatted as a year.
 */
namespace Galdalin.TrialBalance.BL.Office.WM
{
    using System;
    using Infrastructure;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using PostSharp.Aspects;
    [Audit]
    public class NameDateLinkInsertActionExcel
    {
        public static void InsertFormula(Microsoft.Office.Interop.Excel.Range target, string fieldName, string dateFormat, int period)
        {
            // A null target leaves nothing to write, so the method returns with no formula and no
            // number format set.
            if (target == null)
            {
                return;
            }
            // The marker test ignores case, but the Replace below removes only the quoted
            // lowercase "zzzz" token, quotes included.
            if (dateFormat.IndexOf("zzzz", StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                dateFormat = dateFormat.Replace("\"zzzz\"", "");
                // The four named fields pair with a fixed partner function called with 1. Any
                // other name pairs with itself at period + 1: "X", period 2 and format "d" give
                // =CONCATENATE(TEXT(X(2),"d")," and ",TEXT(X(3),"yyyy")).
                switch (fieldName)
                {
                    case "CYBDATE":
                        target.Formula = string.Format("=CONCATENATE(TEXT({0}(),\"{1}\"),\" and \",TEXT(PYBDATE(1),\"yyyy\"))", fieldName, dateFormat);
                        break;
                    case "CYEDATE":
                        target.Formula = string.Format("=CONCATENATE(TEXT({0}(),\"{1}\"),\" and \",TEXT(PYEDATE(1),\"yyyy\"))", fieldName, dateFormat);
                        break;
                    case "CPBDATE":
                        target.Formula = string.Format("=CONCATENATE(TEXT({0}(),\"{1}\"),\" and \",TEXT(PPBDATE(1),\"yyyy\"))", fieldName, dateFormat);
                        break;
                    case "CPEDATE":
                        target.Formula = string.Format("=CONCATENATE(TEXT({0}(),\"{1}\"),\" and \",TEXT(PPEDATE(1),\"yyyy\"))", fieldName, dateFormat);
                        break;
                    default:
                        target.Formula = string.Format("=CONCATENATE(TEXT({0}({1}),\"{2}\"),\" and \",TEXT({0}({3}),\"yyyy\"))", fieldName, period, dateFormat, period + 1);
                        break;
                }
            }
            else
            {
                // Zero still produces an argument, as in "=X(0)". Any negative period gives a call
                // with no arguments.
                if (period >= 0)
                {
                    target.Formula = string.Format("={0}({1})", fieldName, period);
                }
                else
                {
                    target.Formula = string.Format("={0}()", fieldName);
                }
            }
            // The number format is applied after the formula, using dateFormat with the quoted
            // marker already stripped in the first branch.
            ExceptionDiscard.Ignore(() => target.NumberFormat = dateFormat);
        }
    }
}
