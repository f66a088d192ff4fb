/*
 * Starts report creation in a COM report engine found by ProgID. Each method creates the
 * ThisWorkBookBL object with Activator and calls one of its members by name through reflection.
 * The arguments are identifiers from the command context, the logged-on user and the Excel command
 * bar's current selections. The two methods differ only in the member called and in which
 * arguments they pass and in what order.
 */
using System;
using System.Reflection;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using Galdalin.TrialBalance.BL.Entities;



namespace Galdalin.TrialBalance.Commands.TB
{
    
    public static class EnhancedReportCreateCommand
    {
        public static void InvokeCreateJeReport(ICommandContext commandContext)
        {
            var thisWorkbook = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.TrialBalance.Reports.Engine.Excel.COM.ThisWorkBookBL"));
            if (thisWorkbook != null)
                thisWorkbook.GetType().InvokeMember("ShowFundUIForJEReport",
                    BindingFlags.InvokeMethod, null, thisWorkbook,
                    new object[]
                                 {
                                     (string)commandContext.BinderGuid,
                                     CurrentUserEntity.LogonLfrGuid,
                                     (string)commandContext.WorkpaperGuid,
                                     ExcelCommandBarHelper.GroupingListId
                                 });
        }

        public static void InvokeCreateTbReport(ICommandContext commandContext)
        {
            var thisWorkbook = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.TrialBalance.Reports.Engine.Excel.COM.ThisWorkBookBL"));
            // Unlike the journal entry report, the workpaper id comes before the user's logon id
            // here, and the view id is added as a short. InvokeMember passes arguments
            // positionally, so their order must follow the COM member's parameters.
            if (thisWorkbook != null)
                thisWorkbook.GetType().InvokeMember("CreateReportFromUI",
                    BindingFlags.InvokeMethod, null, thisWorkbook,
                 new object[]  {(string)commandContext.BinderGuid,
                                (string)commandContext.WorkpaperGuid,
                                CurrentUserEntity.LogonLfrGuid,
                                ExcelCommandBarHelper.GroupingListId,
                                (short)ExcelCommandBarHelper.ViewId});
        }
    }
}
