/*
 * Exposes workpaper commands and key/value state storage to VBA through COM. Most calls wrap the
 * work in a delegate, run it on a new CrossThreadInvoker and return its result. State is held at
 * four scopes: application (key only), user (user guid), binder (binder guid) and document (binder
 * plus workpaper guid). The guids are read on the calling thread before the delegate is built, and
 * LogIt is called before Execute runs. Refresh, BinderDesc and BinderDelivDT call straight through
 * without an invoker, unlike their option-taking or Explicit counterparts.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ErrorHandling.Exceptions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Attributes;
using Galdalin.TrialBalance.BL.Documents;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands;
using Galdalin.TrialBalance.Commands.Office;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.Queries;
using Galdalin.TrialBalance.Commands.Strategies;
using Galdalin.TrialBalance.Infrastructure.Office;
using Galdalin.TrialBalance.Office.ClipView;
using Galdalin.TrialBalance.Office.LeadSchedules;
using Galdalin.TrialBalance.Office.PricingSchedules;
using Galdalin.TrialBalance.Office.TickMarks;
using Galdalin.TrialBalance.Office.TickMarks.Pairs;
using Galdalin.TrialBalance.Office.TickMarks.RichText;
using Galdalin.TrialBalance.Office.TickMarks.Tickmarks;
using Galdalin.TrialBalance.Office.TickMarks.UDFHelpers;
using Galdalin.TrialBalance.Office.Workpaper;
using Galdalin.TrialBalance.Reference.Excel;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
namespace Galdalin.TrialBalance.Facade;

/// <summary>
/// This class exposes all of the functionality that workpapers require at the current time.
/// </summary>
/// <remarks>
/// By adding all these new UDF's as Object we allow VBA to call their arguments by name
/// which helps us maintain the existing VBA code.
/// </remarks>
[ProgId("Galdalin.Engagement.Excel.DllFacade")]
[Guid("54100B56-EFED-43E2-80FA-4539766755D1")]
[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
public partial class ExcelVbaFacade
{
    #region Tax Returns and Flux

    /// <summary>
    /// Whether the current TB has tax line information
    /// </summary>
    /// <returns>True or false</returns>
    public bool HasTaxLine()
    {
        // Both guids and the flux title are resolved here, outside the delegate, so the closure
        // captures plain strings; FluxTitle's result becomes the tax-line argument of the query.
        string binderGuid = NameDateQueryExcel.BinderGuid();
        string workpaperGuid = WorkpaperDocumentEx.WorkpaperGuid();
        string sTaxLine = FluxTitle();
        Func<bool> function = () => TrialBalanceDataQuery.HasTaxLine(binderGuid, workpaperGuid, sTaxLine);
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        LogIt("HasTaxLine", binderGuid, workpaperGuid);
        return crossThreadInvoker.Execute(function);
    }

    #endregion

    #region WM commands which require special treatment (VBA / COM Interop)

    public bool Refresh()
    {
        // Runs on the calling thread with printing fixed to false and inverts the command's
        // result, so true comes back when InvokeFromWm returns false.
        return !WorkpaperRefreshCommandExcel.InvokeFromWm(CreateCommandContext((CommandId)55), false);
    }

    public bool RefreshOptPrintedCopy(bool printing)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        Func<bool> function = () =>
            WorkpaperRefreshCommandExcel.InvokeFromWm(CreateCommandContext((CommandId)55), printing);
        // Uses the same command id 55 as Refresh but goes through the invoker with the caller's
        // printing flag, and inverts the result in the same way.
        return !crossThreadInvoker.Execute(function);
    }

    public void Print(string sPrinterName, string sPortName, bool bPrintTickMarkSheet, bool bPrintCustomSheet)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // The four arguments pass through unchanged with command id 64; being an Action, any
        // result of InvokeFromWM is discarded and the VBA caller gets nothing back.
        Action function = () => WorkpaperPrintCommandExcel.InvokeFromWM(CreateCommandContext((CommandId)64), sPrinterName, sPortName,
            bPrintTickMarkSheet, bPrintCustomSheet);
        crossThreadInvoker.Execute(function);
    }

    /// <summary>
    /// Mainly for WM template sheets and any batch processing
    /// </summary>
    /// <param name="index"></param>
    /// <param name="label"></param>
    public void TickmarkInsert(int index, string label)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // index and label are forwarded unchanged with command id 48; no validation happens at
        // this layer.
        Action function = () => TickmarkInsertCommandOffice.Invoke(CreateCommandContext((CommandId)48), index, label);
        crossThreadInvoker.Execute(function);
    }

    #endregion

    #region Registry Values - commands migrated to use this technique (VBA / COM Interop)

    /// <summary>
    /// Sets the name value pair to be stored in the registry under the PTW key.
    /// </summary>
    /// <param name="strKey">The name to associated with the value</param>
    /// <param name="strValue">The value to be saved under the given name alias</param>
    /// <returns>Whether the value was saved or not.</returns>
    public bool SetAppState(string strKey, string strValue)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // App state is keyed only by strKey, with no binder, workpaper or user guid involved.
        Func<bool> function = () => StateCacheMgr.Instance.SetAppState(strKey, strValue);
        LogIt(nameof(SetAppState));
        return crossThreadInvoker.Execute(function);
    }

    /// <summary>
    /// Retrieves the value bound to the given name alias.
    /// </summary>
    /// <param name="strKey">The name to find a value for</param>
    /// <returns>The value associated with the given alias</returns>
    public string GetAppState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // Reads through StateCacheFunctions.GetAppState, whereas SetAppState and DiscardAppState
        // go through StateCacheMgr.Instance.
        Func<string> function = () => StateCacheFunctions.GetAppState(strKey);
        LogIt(nameof(GetAppState));
        return crossThreadInvoker.Execute(function);
    }

    /// <summary>
    /// Removes the value association under the PTW key with the given name alias.
    /// </summary>
    /// <param name="strKey">The name to discard a value for</param>
    public void DiscardAppState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        Action function = () => StateCacheMgr.Instance.DiscardAppState(strKey);
        LogIt(nameof(DiscardAppState));
        crossThreadInvoker.Execute(function);
    }

    public string BinderDesc()
    {
        // Builds a context with command id 46 and no workbook name and queries on the calling
        // thread; BinderDescExplicit names the workbook and runs through the invoker.
        return NameDateQueryExcel_NOT_YET_REFACTORED.BinderDesc(CreateCommandContext((CommandId)46));
    }

    public string BinderDescExplicit(string workbookFullName)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // workbookFullName is handed to CreateCommandContext, so the workbook is chosen by the
        // caller instead of by the overload BinderDesc uses.
        Func<string> function = () => NameDateQueryExcel_NOT_YET_REFACTORED.BinderDesc(
            CreateCommandContext((CommandId)46, workbookFullName));
        return crossThreadInvoker.Execute(function);
    }

    public bool SetDocState(string strKey, string strValue)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // Set, get and discard each resolve the binder and workpaper guids the same way, so a
        // value written here is found by GetDocState only when both guids resolve to the same
        // values again.
        string binderGuid = NameDateQueryExcel.BinderGuid();
        string workpaperGuid = WorkpaperDocumentEx.WorkpaperGuid();
        Func<bool> function = () =>
            StateCacheMgr.Instance.SetDocState(binderGuid, workpaperGuid, strKey, strValue);
        LogIt(nameof(SetDocState), binderGuid, workpaperGuid);
        return crossThreadInvoker.Execute(function);
    }

    public string GetDocState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string binderGuid = NameDateQueryExcel.BinderGuid();
        string workpaperGuid = WorkpaperDocumentEx.WorkpaperGuid();
        Func<string> function = () => StateCacheMgr.Instance.GetDocState(binderGuid, workpaperGuid, strKey);
        LogIt(nameof(GetDocState), binderGuid, workpaperGuid);
        return crossThreadInvoker.Execute(function);
    }

    public void DiscardDocState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string binderGuid = NameDateQueryExcel.BinderGuid();
        string workpaperGuid = WorkpaperDocumentEx.WorkpaperGuid();
        Action function = () => StateCacheMgr.Instance.DiscardDocState(binderGuid, workpaperGuid, strKey);
        LogIt(nameof(DiscardDocState), binderGuid, workpaperGuid);
        crossThreadInvoker.Execute(function);
    }

    public bool SetBinderState(string strKey, string strValue)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // Binder state passes no workpaper guid, so calls that resolve the same binder guid
        // address the same entry for a key.
        string binderGuid = NameDateQueryExcel.BinderGuid();
        Func<bool> function = () => StateCacheMgr.Instance.SetBinderState(binderGuid, strKey, strValue);
        LogIt(nameof(SetBinderState), binderGuid);
        return crossThreadInvoker.Execute(function);
    }

    public string GetBinderState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string binderGuid = NameDateQueryExcel.BinderGuid();
        Func<string> function = () => StateCacheMgr.Instance.GetBinderState(binderGuid, strKey);
        LogIt(nameof(GetBinderState), binderGuid);
        return crossThreadInvoker.Execute(function);
    }

    public void DiscardBinderState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string binderGuid = NameDateQueryExcel.BinderGuid();
        Action function = () => StateCacheMgr.Instance.DiscardBinderState(binderGuid, strKey);
        LogIt(nameof(DiscardBinderState), binderGuid);
        crossThreadInvoker.Execute(function);
    }

    public bool SetUserState(string strKey, string strValue)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // The user guid comes from LNAUserInfo; unlike binder and document calls, LogIt receives
        // no guid for user or app state.
        string userGuid = LNAUserInfo.UserGuid;
        Func<bool> function = () => StateCacheMgr.Instance.SetUserState(userGuid, strKey, strValue);
        LogIt(nameof(SetUserState));
        return crossThreadInvoker.Execute(function);
    }

    public string GetUserState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string userGuid = LNAUserInfo.UserGuid;
        Func<string> function = () => StateCacheMgr.Instance.GetUserState(userGuid, strKey);
        LogIt(nameof(GetUserState));
        return crossThreadInvoker.Execute(function);
    }

    public void DiscardUserState(string strKey)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        string userGuid = LNAUserInfo.UserGuid;
        Action function = () => StateCacheMgr.Instance.DiscardUserState(userGuid, strKey);
        LogIt(nameof(DiscardUserState));
        crossThreadInvoker.Execute(function);
    }

    public DateTime BinderDelivDT()
    {
        // Same context construction as BinderDesc with command id 46, and likewise executed on the
        // calling thread.
        return NameDateQueryExcel_NOT_YET_REFACTORED.BinderDelivDT(
            CreateCommandContext((CommandId)46));
    }

    public DateTime BinderDelivDTExplicit(string workbookFullName)
    {
        CrossThreadInvoker crossThreadInvoker = new CrossThreadInvoker();
        // The DateTime produced inside the delegate is returned unchanged by Execute.
        Func<DateTime> function = () => NameDateQueryExcel_NOT_YET_REFACTORED.BinderDelivDT(
            CreateCommandContext((CommandId)46, workbookFullName));
        return crossThreadInvoker.Execute(function);
    }
    #endregion
}
