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
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("54100B56-EFED-43E2-80FA-4539766755D1")]
    [ProgId("Galdalin.Engagement.Excel.DllFacade")]
    public partial class ExcelVbaFacade
    {
        /// <summary>
        /// The class is registered for COM with ClassInterfaceType.AutoDual, so its public members
        /// form a dual interface in declaration order. Adding, removing or reordering members
        /// changes that layout, and early-bound VBA references compiled against the old layout can
        /// then call the wrong slot. Late-bound CreateObject callers are unaffected because they
        /// resolve by name.
        /// </summary>
        [ComVisible(true)]
        public string BinderBegDT(string workbookFullName)
        {
            // Binder queries that take a workbook name put it into the command context. The query
            // therefore reads the workbook from the context rather than from a separate argument.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderBegDT(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }

        [ComVisible(true)]
        public string BinderEndDT(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderEndDT(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }

        [ComVisible(true)]
        public string BinderChrgCode(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderChrgCode(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }

        [ComVisible(true)]
        public object EvaluateTBLink(string workbookFullName, string tb_name, string acc_x, string acc_y, string groupid, string Level, int iCP)
        {
            // TBLinkQueryExcel receives the raw arguments, including the workbook name and iCP. No
            // command context is built, and the result is returned as a Variant.
            return TBLinkQueryExcel.EvaluateTBLink(workbookFullName, tb_name, acc_x, acc_y, groupid, Level, iCP);
        }

        [ComVisible(true)]
        public string BinderStatus(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderStatus(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }

        [ComVisible(true)]
        public void OnViewChanged(string viewName)
        {
            // This is a ribbon notification with no workbook, so the context carries
            // CommandId.Nothing. The method returns nothing to VBA.
            Galdalin.TrialBalance.Commands.Office.TB.ComboBoxCommandExcel.ViewChangedRibbon(CreateCommandContext(CommandId.Nothing), viewName);
        }

        [ComVisible(true)]
        public void OnGroupingListChanged(string groupingListName)
        {
            // This notification uses the same CommandId.Nothing context as OnViewChanged.
            Galdalin.TrialBalance.Commands.Office.TB.ComboBoxCommandExcel.GroupingListChangedRibbon(CreateCommandContext(CommandId.Nothing), groupingListName);
        }

        [ComVisible(true)]
        public string BinderConsolid(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderConsolid(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderCreateDT(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderCreateDT(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderCreateDate(string fieldName)
        {
            // There is no workbook argument. The context is built without a workbook name, and the
            // period is fixed at -1. This means the result depends only on fieldName, and passing
            // the same fieldName here and to BinderFinalizeDate gives the same query.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsString(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public string BinderWriteUP(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderWriteUP(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderBinderID(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderBinderID(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderCreateBy(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderCreateBy(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderLead(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderLead(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderArcDT(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderArcDT(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderType(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderType(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public object BinderReportReleaseDate(string workbookFullName)
        {
            // The return type is object, so the query's value reaches VBA as a Variant, whichever
            // type it holds.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderReportReleaseDate(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public object BinderDateOfReport(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderDateOfReport(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderFinalizeDT(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderFinalizeDT(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderFinalizeBy(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderFinalizeBy(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string BinderFinalizeDate(string fieldName)
        {
            // This is the same call as BinderCreateDate. Only fieldName decides which value comes
            // back.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsString(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public object CYEDATE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CYEDATE(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string PYY(string workbookFullName, int nperiod)
        {
            // The workbook name and nperiod go straight to the query without CreateCommandContext,
            // so no command context is built for this call.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.PYY(workbookFullName, nperiod);
        }
        [ComVisible(true)]
        public object CYBDATE(string workbookFullName)
        {
            // Convert.ToDateTime turns the query's result into a DateTime, which VBA receives as a
            // Date inside the Variant. A null result becomes DateTime.MinValue instead of Empty.
            // Text that cannot be parsed throws, and the macro sees that as a COM error. CYEDATE,
            // CPEDATE and CPBDATE do no conversion and return whatever the query gives back.
            return Convert.ToDateTime(WM.NameDateQueryExcel_NOT_YET_REFACTORED.CYBDATE(workbookFullName));
        }
        [ComVisible(true)]
        public object CPEDATE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CPEDATE(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public object PPEDATE(string workbookFullName, int nperiod)
        {
            // This converts in the same way as CYBDATE. PPEDATE and PPBDATE take the workbook name
            // and nperiod directly, with no command context, unlike the current-period CPEDATE and
            // CPBDATE.
            return Convert.ToDateTime(WM.NameDateQueryExcel_NOT_YET_REFACTORED.PPEDATE(workbookFullName, nperiod));
        }
        [ComVisible(true)]
        public object CPBDATE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CPBDATE(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public object PPBDATE(string workbookFullName, int nperiod)
        {
            return Convert.ToDateTime(WM.NameDateQueryExcel_NOT_YET_REFACTORED.PPBDATE(workbookFullName, nperiod));
        }
        [ComVisible(true)]
        public string PERIODSQ(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.PERIODSQ(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string CLIENTNAME(string workbookFullName)
        {
            // The client and firm fields take the workbook name directly, without a command
            // context. The query's string value comes back unchanged.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTNAME(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTNAME2(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTNAME2(workbookFullName);
        }
        [ComVisible(true)]
        public DateTime CreateDate(string fieldName)
        {
            // InvokeQueryAsDateTime returns a DateTime, so VBA always gets a Date here, never an
            // Empty or a string.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsDateTime(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, -1);
        }
        [ComVisible(true)]
        public string PRIMARYEMAIL(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.PRIMARYEMAIL(workbookFullName);
        }
        [ComVisible(true)]
        public string SECONDARYEMAIL(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.SECONDARYEMAIL(workbookFullName);
        }
        [ComVisible(true)]
        public string WPNAME(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.WPNAME(workbookFullName);
        }
        [ComVisible(true)]
        public string WPIndex(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.WPIndex(workbookFullName);
        }
        [ComVisible(true)]
        public string PJNAME(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.PJNAME(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string CLIENTADDRESS1(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTADDRESS1(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTADDRESS2(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTADDRESS2(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTCITY(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTCITY(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTSTATE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTSTATE(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTZIP(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTZIP(workbookFullName);
        }
        [ComVisible(true)]
        public object InfoArea(string fieldName, int period)
        {
            // InvokeQueryAsVariant returns object, so the macro gets a Variant whose type depends
            // on the field. Here the caller supplies the period; the other fieldName-based queries
            // fix it at -1.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsVariant(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, period);
        }
        [ComVisible(true)]
        public string CLIENTCOUNTRY(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTCOUNTRY(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTPHONE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTPHONE(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTFAX(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTFAX(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTID(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTID(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTURL(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTURL(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTTYPE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTTYPE(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTINDUSTRY(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTINDUSTRY(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTFEIN(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTFEIN(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTSTATEID(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTSTATEID(workbookFullName);
        }
        [ComVisible(true)]
        public string CLIENTABN(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTABN(workbookFullName);
        }
        [ComVisible(true)]
        public DateTime FirmInfoArea(string fieldName, int period)
        {
            // This typed DateTime variant takes an explicit period. The return type is DateTime,
            // so VBA receives a Date.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.InvokeQueryAsDateTime(CreateCommandContext(CommandId.NameDateQueryExcel), fieldName, period);
        }
        [ComVisible(true)]
        public string FIRMNAME(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMNAME(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMADDRESS1(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMADDRESS1(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMADDRESS2(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMADDRESS2(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMCITY(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMCITY(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMSTATE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMSTATE(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMCountry(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMCountry(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMZIP(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMZIP(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMPHONE(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMPHONE(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMFAX(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMFAX(workbookFullName);
        }
        [ComVisible(true)]
        public string FIRMURL(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.FIRMURL(workbookFullName);
        }
        [ComVisible(true)]
        public string BinderID(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderID(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string TBName(string workbookFullName)
        {
            // The application is passed as a lambda, so ExcelApplication is read only if and when
            // the query evaluates it, not when this call is made. TBIndex and HeaderTB do the
            // same.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.TBName(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), ()=>ExcelApplication);
        }
        [ComVisible(true)]
        public string TBIndex(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.TBIndex(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), () => ExcelApplication);
        }
        [ComVisible(true)]
        public string HeaderClient(string workbookFullName)
        {
            // Like the client fields, this takes the workbook name with no context.
            // HeaderEngagement and HeaderTB build a context instead.
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.HeaderClient(workbookFullName);
        }
        [ComVisible(true)]
        public string HeaderEngagement(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.HeaderEngagement(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }
        [ComVisible(true)]
        public string HeaderTB(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.HeaderTB(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName), () => ExcelApplication);
        }
        [ComVisible(true)]
        public string HeaderWorkpaper(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.HeaderWorkpaper(workbookFullName);
        }
        [ComVisible(true)]
        public string InsertFirmInfo(string fieldName)
        {
            // The period is fixed at -1. InsertInfoArea makes the identical call, so the two entry
            // points behave the same for a given fieldName.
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
            // This is the only insert entry point that lets the caller choose the period.
            return WM.NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, period);
        }
        [ComVisible(true)]
        public void SetEventHandler(ref string printPreviewRefParam, ref string print1RefParam, ref string print2RefParam, ref string shareWorkbookRefParam)
        {
            // Under COM the strings are passed ByRef, so anything SetEventHandler writes into them
            // goes back into the VBA variables the macro passed in.
            ExcelApplicationEvents.SetEventHandler(CreateCommandContext(CommandId.ExcelApplicationEvents), ref printPreviewRefParam, ref print1RefParam, ref print2RefParam, ref shareWorkbookRefParam);
        }
        [ComVisible(true)]
        public string BinderName(string workbookFullName)
        {
            return WM.NameDateQueryExcel_NOT_YET_REFACTORED.BinderName(CreateCommandContext(CommandId.NameDateQueryExcel, workbookFullName));
        }

        [ComVisible(true)]
        public bool invokeJumpFromTax(string binderGuid, string workpaperGuid, string sTaxLine)
        {
            // The string arguments are converted with explicit casts to BinderGuid and
            // WorkpaperGuid before the jump runs. Any rejection of a malformed value happens in
            // those conversions, before InvokeJumpFromTax is reached.
            return QuickLinkJumpCommandExcel.InvokeJumpFromTax(CreateCommandContext(CommandId.Nothing), (BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid, sTaxLine);
        }
    }
#pragma warning restore 1685
}
