/*
 * Styles a two-part title band through the shared Excel application object. The first address gets
 * a palette fill, bold centered Arial 10 text and a 26-point row height. The second address gets
 * only a different palette fill. Each range is styled by selecting it and then casting and
 * changing the application's Selection.
 */
#region ********************** USING DIRECTIVES ****************************
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary.General;
using Galdalin.CommonLibrary.Office;
using PostSharp.Aspects;
using PostSharp.Extensibility;
#endregion
namespace Galdalin.TrialBalance.LegacyReports {
	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{
        /// <summary>
        /// Both arguments are range addresses handed straight to Range, so
        /// LegacyReportsGlobalVariables.oxlAPP must already be set.
        /// </summary>
        public static void ColorMyTitle(string sBlueAreaStr,  string sGrayAreaStr)
		{
        // Failures are passed to DebugHelper.OnException and then rethrown, so callers still see
        // them.
        try{
			// Every following line changes whatever Selection holds, so this Select must run
			// before them.
			LegacyReportsGlobalVariables.oxlAPP.Range[sBlueAreaStr].Select();
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Interior.SetColorIndexSafely(11);
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetColorIndexSafely(2);
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).HorizontalAlignment = XlHAlign.xlHAlignCenter;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).VerticalAlignment = XlVAlign.xlVAlignCenter;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).RowHeight = 26;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Name = "Arial";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Size = 10;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Strikethrough = false;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Superscript = false;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Subscript = false;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.OutlineFont = false;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Shadow = false;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.Underline = XlUnderlineStyle.xlUnderlineStyleNone;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetColorIndexSafely(2);
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetBoldSafely(true);
			// Only the fill changes here. This range's font and alignment are left as they were.
			LegacyReportsGlobalVariables.oxlAPP.Range[sGrayAreaStr].Select();
			((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Interior.SetColorIndexSafely(15);
		} catch (Exception e) { DebugHelper.OnException(new MethodExecutionArgs(null, null) { Exception = e }); throw; }
		}
	}
}
