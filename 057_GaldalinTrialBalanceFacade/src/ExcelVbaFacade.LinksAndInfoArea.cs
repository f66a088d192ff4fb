/*
 * Exposes trial-balance links, ribbon combo-box changes, name/date info-area queries and inserts,
 * and tax jumps to COM callers such as Excel VBA. Each method forwards its arguments to a static
 * query or command class and returns that class's result unchanged. Most calls first build a
 * command context through CreateCommandContext with a CommandId, and some also pass the workbook
 * name. Methods without a period parameter pass -1 as the period.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.Office;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Infrastructure;
using WM = Galdalin.TrialBalance.Commands.Office.WM;

namespace Galdalin.TrialBalance.Facade
{
#pragma warning disable 1685
    public partial class ExcelVbaFacade
    {
        /// <summary>
        /// Returns object so COM callers receive a Variant. All arguments go straight to
        /// TBLinkQueryExcel without building a command context.
        /// </summary>
        [ComVisible(true)]
        public object EvaluateTBLink(string workbookFullName, string tb_name, string acc_x, string acc_y, string groupid, string Level, int iCP)
        {
            return TBLinkQueryExcel.EvaluateTBLink(workbookFullName, tb_name, acc_x, acc_y, groupid, Level, iCP);
        }

        /// <summary>
        /// Handles a ribbon view combo-box change. The context carries CommandId.Nothing, and the
        /// selected view name goes to ComboBoxCommandExcel.
        /// </summary>
        [ComVisible(true)]
        public void OnViewChanged(string viewName)
        {
            Galdalin.TrialBalance.Commands.Office.TB.ComboBoxCommandExcel.ViewChangedRibbon(CreateCommandContext(CommandId.Nothing), viewName);
        }

        /// <summary>
        /// Same pattern as OnViewChanged, but for a change in the grouping-list combo box.
        /// </summary>
        [ComVisible(true)]
        public void OnGroupingListChanged(string groupingListName)
        {
            Galdalin.TrialBalance.Commands.Office.TB.ComboBoxCommandExcel.GroupingListChangedRibbon(CreateCommandContext(CommandId.Nothing), groupingListName);
        }

        /// <summary>
        /// Looks up fieldName as a string with period -1.
        /// </summary>
        [ComVisible(true)]
        public string BinderCreateDate(string fieldName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsString(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public string BinderFinalizeDate(string fieldName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsString(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        /// <summary>
        /// Passes the workbook name and period directly to PYY, with no command context.
        /// </summary>
        [ComVisible(true)]
        public string PYY(string workbookFullName, int nperiod)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.PYY(workbookFullName, nperiod);
        }
        /// <summary>
        /// Same query with period -1, but typed as DateTime.
        /// </summary>
        [ComVisible(true)]
        public DateTime CreateDate(string fieldName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsDateTime(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        /// <summary>
        /// Returns object so COM receives a Variant. It forwards the caller's period instead of -1.
        /// </summary>
        [ComVisible(true)]
        public object InfoArea(string fieldName, int period)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsVariant(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, period);
        }
        [ComVisible(true)]
        public DateTime FirmInfoArea(string fieldName, int period)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsDateTime(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, period);
        }
        /// <summary>
        /// The context is built for the given workbook. ExcelApplication is passed as a lambda, so
        /// it is read only if and when the callee invokes it. TBIndex and HeaderTB follow the same
        /// pattern.
        /// </summary>
        [ComVisible(true)]
        public string TBName(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.TBName(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), ()=>ExcelApplication);
        }
        [ComVisible(true)]
        public string TBIndex(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.TBIndex(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), () => ExcelApplication);
        }
        [ComVisible(true)]
        public string HeaderTB(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.HeaderTB(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), () => ExcelApplication);
        }
        /// <summary>
        /// Insert methods use NameDateInsertCommandExcel with their own CommandId and return its
        /// string result.
        /// </summary>
        [ComVisible(true)]
        public string InsertFirmInfo(string fieldName)
        {
            return WM.NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public string InsertInfoArea(string fieldName)
        {
            return WM.NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public string InsertFirmInfoArea(string fieldName, int period)
        {
            return WM.NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, period);
        }
        /// <summary>
        /// The string GUIDs are converted to BinderGuid and WorkpaperGuid with explicit casts
        /// before the jump. The bool result from InvokeJumpFromTax is returned as is.
        /// </summary>
        [ComVisible(true)]
        public bool invokeJumpFromTax(string binderGuid, string workpaperGuid, string sTaxLine)
        {
            return QuickLinkJumpCommandExcel.InvokeJumpFromTax(CreateCommandContext(CommandId.Nothing), (BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid, sTaxLine);
        }
    }
#pragma warning restore 1685
}
