using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands;
using Galdalin.TrialBalance.Commands.Office;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.Queries;
using Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Facade
{
    public partial class ExcelVbaFacade
    {
        /// <summary>
        /// Inserts a name-date link as a string into the active Excel field.
        /// </summary>
        /// <param name="fieldName">The name of the field to insert.</param>
        /// <returns>The formatted string representing the name-date link.</returns>
        public string InsertNameDateLinkAsString(string fieldName)
        {
            // Passes -1 as the period, where InsertNameDatePriorLinkAsVariant passes the caller's
            // period. string.Empty is the default value given to the entry point alongside the
            // command.
            return ApplicationEntryPoint.Invoke(() =>
                NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, -1), string.Empty, 2);
        }

        /// <summary>
        /// Inserts a name-date link as a variant (object) into the active Excel field.
        /// </summary>
        /// <param name="fieldName">The name of the field to insert.</param>
        /// <returns>The formatted variant object representing the name-date link.</returns>
        public object InsertNameDateLinkAsVariant(string fieldName)
        {
            // This calls the same command with the same arguments as InsertNameDateLinkAsString.
            // Only the declared return type differs, so the string result reaches the macro as a
            // boxed object.
            return ApplicationEntryPoint.Invoke(() =>
                NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, -1), string.Empty, 2);
        }


        /// <summary>
        /// Inserts a name-date link with a prior period prefix as a variant (object) into the active Excel field.
        /// </summary>
        /// <param name="fieldName">The name of the field to insert.</param>
        /// <param name="period">The prior period to include in the name-date link.</param>
        /// <returns>The formatted variant object representing the name-date link with the prior period prefix.</returns>
        public object InsertNameDatePriorLinkAsVariant(string fieldName, int period)
        {
            // The caller's period goes straight to the command without any range check in this
            // method.
            return ApplicationEntryPoint.Invoke(() =>
                NameDateInsertCommandExcel.Invoke(CreateCommandContext(CommandId.NameDateInsertCommandExcel), fieldName, period), string.Empty, 2);
        }

        /// <summary>
        /// Sets or initializes the event handler for the Excel's application.
        /// </summary>
        public void SetEventHandler(ref string con_PRINT_PREVIEW,
                                    ref string con_str_PRINT,
                                    ref string con_PRINT,
                                    ref string con_SHARE_WORKBOOK)
        {
            // C# lambdas cannot capture ref parameters, so each ref argument is copied into a
            // local that the lambda can pass as out to the event handler.
            string printPreview = con_PRINT_PREVIEW;
            string strPrint = con_str_PRINT;
            string print = con_PRINT;
            string shareWorkbook = con_SHARE_WORKBOOK;
            ApplicationEntryPoint.Invoke(() =>
                ExcelApplicationEvents.SetEventHandler(CreateCommandContext(CommandId.ExcelApplicationEvents), out printPreview, out strPrint, out print, out shareWorkbook), 2);
            // Copy the locals back after the call so the macro caller sees any values the handler
            // wrote. Removing this would make the ref parameters behave as input-only.
            con_PRINT_PREVIEW = printPreview;
            con_str_PRINT = strPrint;
            con_PRINT = print;
            con_SHARE_WORKBOOK = shareWorkbook;
        }

        /// <summary>
        /// Checks the state of the Quick Link prior to initiating the jump to the Trial Balance (TB).
        /// </summary>
        public string CheckBeforeQuickLink(string binderGuid, string workpaperGuid, string sTaxLine, EnumTBLocation location)
        {
            return ApplicationEntryPoint.Invoke(() =>
                QuickLinkJumpCommandExcel.CheckQuikLinkTbStateFromWm(CreateCommandContext(CommandId.QuickLink)), string.Empty, 2);
        }

        /// <summary>
        /// Highlights the specified Tax Line in the Trial Balance.
        /// </summary>
        public bool QuickLink_HighlightTaxLine(string binderGuid, string workpaperGuid, string sTaxLine, EnumTBLocation location)
        {
            // The string GUIDs are explicitly converted to BinderGuid and WorkpaperGuid before the
            // jump, so the conversion runs inside the entry point call.
            return ApplicationEntryPoint.Invoke(() =>
                QuickLinkJumpCommandExcel.InvokeJumpFromTax(CreateCommandContext(CommandId.QuickLink), (BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid, sTaxLine), false, 2);
        }

        /// <summary>
        /// Determines whether or not the current workpaper has the specified Tax Line.
        /// </summary>
        public bool QuickLink_HasTaxLine(string binderGuid, string workpaperGuid, string sTaxLine)
        {
            // The GUIDs stay as strings here, unlike the jump call, which converts them to typed
            // GUIDs.
            return ApplicationEntryPoint.Invoke(() =>
                TrialBalanceDataQuery.HasTaxLine(binderGuid, workpaperGuid, sTaxLine), false, 2);
        }

        /// <summary>
        /// Refreshes the workbook.
        /// </summary>
        public bool RefreshWorkbook(string unusedWorkbookName, bool printing)
        {
            // The default given to the entry point is true, while the other bool methods in this
            // class pass false.
            return ApplicationEntryPoint.Invoke(() =>
                WorkpaperRefreshCommandExcel.InvokeFromWm(CreateCommandContext(CommandId.DRefresh), printing), true, 2);
        }

        /// <summary>
        /// Executes the print workflow for the configured workpaper.
        /// </summary>
        public bool WPM_OnPrint(string sPrinterName, string sPortName, bool bPrintTickMarkSheet, bool bPrintCustomSheet)
        {
            // The print command's outcome is not inspected.
            ApplicationEntryPoint.Invoke(() =>
                WorkpaperPrintCommandExcel.InvokeFromWM(CreateCommandContext(CommandId.PTickmarks), sPrinterName,
                    sPortName, bPrintTickMarkSheet, bPrintCustomSheet), 2);

            // The macro always receives true, whatever the print command did.
            return true;
        }

        /// <summary>
        /// Shows the tickmark toolbar.
        /// </summary>
        public void ShowTickmark()
        {
            // Nothing is returned, so the caller gets no indication of whether the toolbar was
            // shown.
            ApplicationEntryPoint.Invoke(() =>
                TickmarkToolbarCommandOffice.Invoke(CreateCommandContext(CommandId.ShowTickmarks)), 2);
        }

        /// <summary>
        /// Inserts a tick mark at the specified index with the specified label.
        /// </summary>
        public void InsertTickMark(int index, string label)
        {
            // The index and label are forwarded unchanged, and this method applies no bounds check
            // to the index.
            ApplicationEntryPoint.Invoke(() =>
                TickmarkInsertCommandOffice.Invoke(CreateCommandContext(CommandId.InsTickmark), index, label), 2);
        }

        #region StateCacheMgr calls

        /// <summary>
        /// Sets the application state with the specified key and value.
        /// </summary>
        public bool SetAppState(string strKey, string strValue)
        {
            // Writes go through StateCacheMgr.Instance, but GetAppState reads through
            // StateCacheFunctions. A change to either path needs checking against the other.
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.SetAppState(strKey, strValue), false, 2);
        }

        /// <summary>
        /// Gets the application state for the specified key.
        /// </summary>
        public string GetAppState(string strKey)
        {
            // This is the only getter here that reads through StateCacheFunctions instead of
            // StateCacheMgr.Instance.
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheFunctions.GetAppState(strKey), string.Empty, 2);
        }

        /// <summary>
        /// Discards the application state for the specified key.
        /// </summary>
        public void DiscardAppState(string strKey)
        {
            // Discard calls return nothing to the macro, so a missing key and a successful discard
            // look the same to the caller.
            ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.DiscardAppState(strKey), 2);
        }

        /// <summary>
        /// Sets the document state with the specified key and value.
        /// </summary>
        public bool SetDocState(string binderGuid, string workpaperGuid, string strKey, string strValue)
        {
            // Document state is keyed by binder GUID, workpaper GUID and key together. The same
            // key under another workpaper is a separate entry.
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.SetDocState(binderGuid, workpaperGuid, strKey, strValue), false, 2);
        }

        /// <summary>
        /// Gets the document state for the specified key.
        /// </summary>
        public string GetDocState(string binderGuid, string workpaperGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.GetDocState(binderGuid, workpaperGuid, strKey), string.Empty, 2);
        }

        /// <summary>
        /// Discards the document state for the specified key.
        /// </summary>
        public void DiscardDocState(string binderGuid, string workpaperGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.DiscardDocState(binderGuid, workpaperGuid, strKey), 2);
        }

        /// <summary>
        /// Sets the binder state with the specified key and value.
        /// </summary>
        public bool SetBinderState(string binderGuid, string strKey, string strValue)
        {
            // Binder state is keyed by binder GUID and key, so it is shared by every workpaper in
            // that binder.
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.SetBinderState(binderGuid, strKey, strValue), false, 2);
        }

        /// <summary>
        /// Gets the binder state for the specified key.
        /// </summary>
        public string GetBinderState(string binderGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.GetBinderState(binderGuid, strKey), string.Empty, 2);
        }

        /// <summary>
        /// Discards the binder state for the specified key.
        /// </summary>
        public void DiscardBinderState(string binderGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.DiscardBinderState(binderGuid, strKey), 2);
        }

        /// <summary>
        /// Sets the user state with the specified key and value.
        /// </summary>
        public bool SetUserState(string userGuid, string strKey, string strValue)
        {
            // User state has Set and Get wrappers in this class but no discard wrapper.
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.SetUserState(userGuid, strKey, strValue), false, 2);
        }

        /// <summary>
        /// Gets the user state for the specified key.
        /// </summary>
        public string GetUserState(string userGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() =>
                StateCacheMgr.Instance.GetUserState(userGuid, strKey), string.Empty, 2);
        }

        #endregion
    }
}
