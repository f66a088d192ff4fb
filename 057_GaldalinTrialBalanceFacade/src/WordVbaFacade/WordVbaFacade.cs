using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using Galdalin.Engagement.Common;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.Office.Events;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.Facade.Config;
using Microsoft.Office.Interop.Word;


namespace Galdalin.TrialBalance.Facade.WordVbaFacade
{
    /// <summary>
    ///   The DLL facade (.NET assembly) for the Word add-in.
    ///   NOTE: For COM Interop <dynamic> types (e.g. % Microsoft.Office.Interop.Word.InlineShape)
    ///           are not acceptable.   These types need to be refected. 
    /// </summary>
#pragma warning disable 0618
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8035D6BB-389C-4F95-9DA0-972C6CFCF7E4")]
    [ProgId("Galdalin.Engagement.Word.DllFacade")]
    public class WordVbaFacade
    {
        /// <summary>
        /// Passed as the frame-skip count to ApplicationEntryPoint.Invoke by the reflective Call*
        /// methods only. The other public methods use the overload without it.
        /// </summary>
        private const int SkipFrames = 0;

        #region IDispatch stuff

        /// <summary>
        /// The type whose members are looked up by name for the Call* entry points, rather than
        /// this facade class.
        /// </summary>
        private readonly Type _reflectionTarget;

        /// <summary>
        ///   Invoke specification by VB6 App Code.
        /// </summary>
#pragma warning disable 652
        public void CallSub(String subName)
#pragma warning restore 652
        {
            // The name is resolved at run time against _reflectionTarget, with no arguments, and
            // the result is discarded.
            ApplicationEntryPoint.Invoke(() => VbaFacadeReflection.ConstructFuncUsingReflection<Object>(
                    subName, _reflectionTarget, new Object[] { }, result => result, null), SkipFrames);
        }

        /// <summary>
        ///   Invoke specification by VB6 App Code.
        /// </summary>
#pragma warning disable 652
        public bool CallFunctionAsBoolean(String functionName)
#pragma warning restore 652
        {
            // The result is cast to bool. false is both the inner and the outer fallback value.
            return ApplicationEntryPoint.Invoke(() => VbaFacadeReflection.ConstructFuncUsingReflection<bool>(
                functionName, _reflectionTarget, new Object[] { }, value => (bool)value, false), false, SkipFrames);
        }

        /// <summary>
        ///   Invoke specification by VB6 App Code.
        /// </summary>
#pragma warning disable 652
        public String CallFunctionAsString(String functionName)
#pragma warning restore 652
        {
            // The result is turned into text with ToString. An empty string is used as both the
            // inner and the outer fallback.
            return ApplicationEntryPoint.Invoke(() => VbaFacadeReflection.ConstructFuncUsingReflection<String>(
                    functionName, _reflectionTarget, new Object[] { }, value => value.ToString(),
                    String.Empty), String.Empty, SkipFrames);
        }

        /// <summary>
        ///   Invoke specification by VB6 App Code.
        /// </summary>
#pragma warning disable 652
        public Object CallFunctionAsVariant(String functionName)
#pragma warning restore 652
        {
            // The inner fallback is null, while the fallback given to Invoke is String.Empty. The
            // caller can therefore receive either one as the no-value result.
            return ApplicationEntryPoint.Invoke(() => VbaFacadeReflection.ConstructFuncUsingReflection<Object>(
                    functionName, _reflectionTarget, new Object[] { }, value => value, null), String.Empty,
                    SkipFrames);
        }

        /// <summary>
        ///   Invoke specification by VB6 App Code.
        /// </summary>
#pragma warning disable 652
        public Object CallFunctionAsVariantParamLong(String functionName, int nArg)
#pragma warning restore 652
        {
            // The single int argument is boxed into the argument array, so the target member must
            // accept one int parameter.
            return ApplicationEntryPoint.Invoke(() => VbaFacadeReflection.ConstructFuncUsingReflection<Object>(
                    functionName, _reflectionTarget, new Object[] { nArg }, value => value, null), String.Empty,
                    SkipFrames);
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public WordVbaFacade()
        {
            // The target type must be set before startup runs, because every Call* method resolves
            // its names against this type by reflection.
            _reflectionTarget = typeof(WordVbaFacadeReflectionTargets);

            ((IStartup2)FacadeAssemblyStartup.Instance).Start();
        }

        #endregion

        /// <summary>
        ///   Returns the current Word source Word application context.
        /// </summary>
        public Microsoft.Office.Interop.Word.Application WordApplication
        {
            get
            {
                try
                {
                    return WordInProcGlobals.WordApp;
                }
                catch (Exception eX)
                {
                    // Errors are shown to the user rather than thrown across the COM boundary. The
                    // getter then returns null, which callers must tolerate.
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), eX);
                    return null;
                }
            }
            set
            {
                try
                {
                    // The application is stored before the pause, so a debugger attached during
                    // the pause sees the global already set.
                    WordInProcGlobals.WordApp = value;
                    PauseOnStartup();
                }
                catch (Exception eX)
                {
                    // A failure in the setter is reported and swallowed, so WordApp may stay unset
                    // and later command contexts would be built from it.
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), eX);
                }
            }
        }

        /// <summary>
        /// Builds the context from the Word application stored in WordInProcGlobals. The
        /// WordApplication setter must therefore have run before any command or event handler is
        /// called. Every context is tagged with Shell as its origin.
        /// </summary>
        internal static ICommandContextWord CreateCommandContext(CommandId commandId)
        {
            return CommandContextWord.CreateInstance(WordInProcGlobals.WordApp, CommandOrigin.Shell, commandId);
        }

        private static void PauseOnStartup()
        {
            // The pause only happens when the machine-level registry flag is set. Normal startup
            // shows no dialog.
            if (WmRegistryLocalMachine.PauseWordOnStartup)
            {
                AppMessageBox.ShowInfo("Pausing during Word startup.\r\n\r\nConsider attaching debugger to Word instance at this time.", "");
            }
        }

        /// <summary>
        ///   Inserts the client name and date from WM into the Word Bookmark.
        /// </summary>
        /// <param name="fieldName"> Name e.g. "Prepared" or "Reviewed"</param>
        /// <returns> Resulting name + date. If successful, most likely name + date, if failure, then some information about the issue(s).</returns>
        public String InsertNameDateLink(String fieldName)
        {
            // Every entry point is wrapped in ApplicationEntryPoint.Invoke with a typed fallback
            // value, so a COM caller always receives a value of the declared type. Here that
            // fallback is an empty string.
            return ApplicationEntryPoint.Invoke(() => NameDateInsertCommandWord.Invoke(CreateCommandContext(CommandId.NameDateInsert), fieldName, -1), String.Empty);
        }

        /// <summary>
        ///   Inserts the client name and date from WM into the Word Bookmark, specifying a period other than the current engagement period.
        /// </summary>
        /// <param name="fieldName"> Name e.g. "Prepared" or "Reviewed"</param>
        /// <param name="period">A period of -1 will be interpreted as current period = (Engagement.TBLastYear + 1).</param>
        /// <returns> Resulting name + date. If successful, most likely name + date, if failure, then some information about the issue(s).</returns>
        public String InsertNameDatePriorLink(String fieldName, int period)
        {
            // period is forwarded unchanged. A value of -1 is left for the command to interpret as
            // the current period.
            return ApplicationEntryPoint.Invoke(() => NameDateInsertCommandWord.Invoke(CreateCommandContext(CommandId.NameDateInsert), fieldName, period), String.Empty);
        }

        /// <summary>
        ///   Freeze workpapers from WM with correct time zone adjustment logic.
        ///   NOTE.    Frozen flags are maintained on TrialBalance mapping.    These may not be aligned with WM mappings in some circumstances.
        /// </summary>
        /// <param name="fromWm"> Indicates whether the command is from WM (will take additional actions).</param>
        /// <param name="multipleWorkpapers"> Indicates whether from a single or multiple workpaper freeze.</param>
        /// <returns> flag indicating whether the operation was successful i.e. false if no frozen workpapers found.</returns>
        public bool FreezeWorkpaper(bool fromWm = true, bool multipleWorkpapers = false)
        {
            // true selects freeze. The same command serves unfreeze when this value is false, and
            // false is the fallback result.
            return ApplicationEntryPoint.Invoke(() => WorkpaperFreezeUnFreezeCommandOffice.Invoke(CreateCommandContext(CommandId.WorkpaperFreeze), true, fromWm, multipleWorkpapers), false);
        }

        /// <summary>
        ///   UnFreeze workpapers from WM with correct time zone adjustment logic.
        /// </summary>
        /// <param name="fromWm"> Indicates whether the command is from WM (will take additional actions).</param>
        /// <param name="multipleWorkpapers"> Indicates whether from a single or multiple workpaper freeze.</param>
        /// <returns> flag indicating whether the operation was successful i.e. false if no frozen workpapers found.</returns>
        public bool UnFreezeWorkpaper(bool fromWm = true, bool multipleWorkpapers = false)
        {
            // false selects unfreeze on the shared freeze and unfreeze command.
            return ApplicationEntryPoint.Invoke(() => WorkpaperFreezeUnFreezeCommandOffice.Invoke(CreateCommandContext(CommandId.WorkpaperUnfreeze), false, fromWm, multipleWorkpapers), false);
        }

        /// <summary>
        ///   Check workpaper status from WM and refresh values and/or formulas in the workpaper accordingly.
        ///   This method is intended to be invoked from the WM add-in (addinWorkmanager2005.addin).
        /// </summary>
        /// <param name="notPrint"> Indicates whether the command is to be aborted when printing.</param>
        /// <param name="displayWarning"> Indicates whether or not to display a warning message, if the document is frozen.</param>
        /// <returns> flag indicating whether or not to call the native .Print method.</returns>
        public bool Refresh_LinksFromWM(bool notPrint = true, bool displayWarning = true)
        {
            // The flag is inverted before it is passed on. notPrint = true (the default) sends
            // false for printing, and notPrint = false sends true. The fallback value is true,
            // which callers read as permission to call the native Print.
            return ApplicationEntryPoint.Invoke(() => 
                WorkpaperRefreshCommandWord.InvokeFromWm(CreateCommandContext(CommandId.None), !notPrint, displayWarning), true);
        }

        /// <summary>
        ///   Sets the freeze state of the toolbar buttons.
        /// </summary>
        /// <param name="frozen"> indicates that toolbar buttons should be in the FREEZE state</param>
        public void SetToolBarFreeze(Boolean frozen)
        {
            ApplicationEntryPoint.Invoke(() => {
                // CommandId.None is used because this only updates toolbar state and maps to no
                // specific command.
                EngagementAppQueryWord.InvokeSetToolBarFreeze(CreateCommandContext(CommandId.None), frozen);
            });
        }

        /// <summary>
        ///   Inserts a tickmark at the current selection. Assumes the selection is in the workpaper
        ///   balance amount column.
        /// </summary>
        /// <param name="index">Optional.. used if there are multiple tickmarks in the Workpaper. Will default to last record.</param>
        /// <param name="label">Optional.. used in indents where the label may need to be read.</param>
        public void InsertTickMark(int index = -1, String label = "NoLabel")
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // The defaults -1 and "NoLabel" are passed through unchanged, so the command must
                // recognise them as "not given".
                TickmarkInsertCommandOffice.Invoke(CreateCommandContext(CommandId.TickmarkInsert), index, label);
            });
        }

        #region Handlers for Word add-in event plumbing

        /// <summary>
        ///   Event handler setup per documentation snippet 
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="cancel"></param>
        public void cmdApplication_DocumentBeforeClose(Document doc, ref bool cancel)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                WordApplicationEvents.DocumentBeforeClose(
                    CreateCommandContext(CommandId.None));
            });
        }

        /// <summary>
        ///   Handles application level document print event.
        /// </summary>

        public void cmdApplication_DocumentBeforePrint(Document doc, ref bool cancel)
        {
            // A lambda cannot capture a ref parameter, so the flag is copied into a local, the
            // handler updates the local, and the value is written back to cancel afterwards.
            // Without the write-back, a cancel set by the handler would never reach Word.
            var cancelRefParam = cancel;
            ApplicationEntryPoint.Invoke(() =>
            {
                WordApplicationEvents.DocumentBeforePrint(CreateCommandContext(CommandId.None), ref cancelRefParam);
            });
            // Writing back after Invoke returns is what lets the handler's decision cancel the
            // print in Word.
            cancel = cancelRefParam; 
        }

        /// <summary>
        ///   Event handler setup per documentation snippet 
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="saveAsUi"></param>
        public void cmdApplication_DocumentBeforeSave(Document doc, ref bool saveAsUi, ref bool cancel)
        {
            // Same copy-in, copy-out pattern as the print handler, because ref parameters cannot
            // be used inside the lambda. saveAsUi is not forwarded, so the handler cannot change
            // it.
            var cancelRefParam = cancel;
            ApplicationEntryPoint.Invoke(() =>
            {
                // This is the only event handler that passes the Document through. The other
                // handlers build their context from the application alone and ignore their doc
                // argument.
                WordApplicationEvents.DocumentBeforeSave(CreateCommandContext(CommandId.None), doc, ref cancelRefParam);
            });
            cancel = cancelRefParam;
        }

        /// <summary>
        ///   Event handler setup per documentation snippet 
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="doc"></param>
        public void cmdApplication_DocumentOpen(Document doc)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                WordApplicationEvents.DocumentOpen(CreateCommandContext(CommandId.None));
            });
        }

        /// <summary>
        ///   Event handler setup per documentation snippet 
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="window"></param>
        public void cmdApplication_WindowActivate(Document doc, Microsoft.Office.Interop.Word.Window window)
        {
            ApplicationEntryPoint.Invoke(() => WordApplicationEvents.WindowActivate(CreateCommandContext(CommandId.None)));
        }

        /// <summary>
        ///  cmdPrintOptions_PrintMenu_Click handler setup per documentation snippet 
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="button"></param>
        /// <param name="cancelDefault"></param>
        public void cmdPrintPreviewMenu_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
        {
            // cancelDefault is left untouched, so Word's own preview still runs after the handler.
            ApplicationEntryPoint.Invoke(() =>
            {
                WordCommandEvents.OnPrintPreview(CreateCommandContext(CommandId.None));
            });
        }

        /// <summary>
        ///  cmdPrintToolBar_Click handler -- customized the stock Word CommandBarButton (2486).
        ///   http://msdn2.microsoft.com/en-us/library/bb386128.aspx#Able#Able
        /// </summary>
        /// <param name="button"></param>
        /// <param name="cancelDefault"></param>
        public void cmdPrintToolbarButton_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
        {
            // Copied to a local so the lambda can hand it as out to the toolbar handler. The
            // result is copied back below so the handler can suppress Word's default print.
            var cancelDefaultRefParam = cancelDefault;
            ApplicationEntryPoint.Invoke(() =>
            {
                WordCommandEvents.OnPrintFromToolbar(CreateCommandContext(CommandId.None), out cancelDefaultRefParam);
            });
            cancelDefault = cancelDefaultRefParam;
        }

        /// <summary>
        ///  Handler for print preview invocation from TB installed hook.
        /// </summary>
        /// <param name="cancelDefault"></param>
        public void OnPrintPreview(ref bool cancelDefault)
        {
            // cancelDefault is never changed here, so this hook cannot suppress the default print
            // preview.
            ApplicationEntryPoint.Invoke(() =>
            {
                WordCommandEvents.OnPrintPreview(CreateCommandContext(CommandId.None));
            });
        }

        /// <summary>
        ///  Handler for print invocation from TB installed hook.
        /// </summary>
        /// <param name="cancelDefault"></param>
        public void OnPrint(ref bool cancelDefault)
        {
            // The hook's print path goes through the same DocumentBeforePrint logic as the
            // application event. Setting cancelDefault here therefore follows the same rules as
            // cancelling a print.
            var cancelDefaultRefParam = cancelDefault;
            ApplicationEntryPoint.Invoke(() =>
            {
                WordApplicationEvents.DocumentBeforePrint(CreateCommandContext(CommandId.None), ref cancelDefaultRefParam);
            });
            cancelDefault = cancelDefaultRefParam;
        }

        #endregion

        #region StateCache Stuff

        /// <summary>
        ///   Sets a UI state string value.  This state will be visible to Word, Excel, and .NET UI elements
        ///                     throughout the current engagement.
        /// </summary>
        /// <param name="strKey"> the key for the cache entry</param>
        /// <param name="strValue"> the string to be cached. Encode data as needed (e.g. XML, etc.)</param>
        /// <returns></returns>
        public bool SetAppState(string strKey, string strValue)
        {
            // Failures produce false, so a false result does not tell a rejected write apart from
            // an error.
            return ApplicationEntryPoint.Invoke(() => {
                return StateCacheMgr.Instance.SetAppState(strKey, strValue);
            }, false);
        }

        /// <summary>
        ///   Gets application global state value. May return null string if entry not found.
        /// </summary>
        /// <param name="strKey"> the key for the application global cache entry.</param>
        /// <returns> value of defined key if found.</returns>
        public string GetAppState(string strKey)
        {
            return ApplicationEntryPoint.Invoke(() => {
                // Unlike the other getters, this read goes through StateCacheFunctions instead of
                // StateCacheMgr.Instance. The fallback is an empty string, although a missing
                // entry may still come back as null.
                return StateCacheFunctions.GetAppState(strKey);
            }, string.Empty);
        }

        /// <summary>
        ///   Removes an application global state value.
        /// </summary>
        /// <param name="strKey"> the key for the document global cache entry.</param>
        public void DiscardAppState(string strKey)
        {
            ApplicationEntryPoint.Invoke(() => {
                // Discard calls return nothing, so the COM caller cannot tell whether the key
                // existed.
                StateCacheMgr.Instance.DiscardAppState(strKey);
            });
        }

        /// <summary>
        ///   Sets a UI state string value specific to a Workpaper document. (document storage)
        ///                     throughout the current engagement.
        /// </summary>
        /// <param name="binderGuid"> the binder guid</param>
        /// <param name="workpaperGuid"> the binder workpaper guid</param>
        /// <param name="strKey"> the key for the cache entry</param>
        /// <param name="strValue"> the string to be cached. Encode data as needed (e.g. XML, etc.)</param>
        /// <returns></returns>
        public bool SetDocState(string binderGuid, string workpaperGuid, string strKey, string strValue)
        {
            return ApplicationEntryPoint.Invoke(() =>
            {
                // Document state is keyed by binder GUID, workpaper GUID and key together. The
                // same key under another workpaper is a separate entry.
                return StateCacheMgr.Instance.SetDocState(binderGuid, workpaperGuid, strKey, strValue);
            }, false);
        }

        /// <summary>
        ///   Gets document specific state value. May return null string if entry not found.
        /// </summary>
        /// <param name="binderGuid"> the binder guid</param>
        /// <param name="workpaperGuid"> the binder workpaper guid</param>
        /// <param name="strKey"> the key for the document global cache entry.</param>
        /// <returns> value of defined key if found.</returns>
        public string GetDocState(string binderGuid, string workpaperGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() => {
                // Uses the same three-part key as SetDocState. Any one part that differs reads a
                // different entry.
                return StateCacheMgr.Instance.GetDocState(binderGuid, workpaperGuid, strKey);
            }, string.Empty);
        }

        /// <summary>
        ///   Removes a document state value.
        /// </summary>
        /// <param name="binderGuid"> the binder guid</param>
        /// <param name="workpaperGuid"> the binder workpaper guid</param>
        /// <param name="strKey"> the key for the document global cache entry.</param>
        public void DiscardDocState(string binderGuid, string workpaperGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() => {
                StateCacheMgr.Instance.DiscardDocState(binderGuid, workpaperGuid, strKey);
            });
        }

        /// <summary>
        ///   Sets a state value at the Binder level.   Can be accessed through out the UI (WM and TB).
        /// </summary>
        /// <param name="binderGuid"> the binder guid</param>
        /// <param name="strKey"> the key for the document global cache entry.</param>
        /// <param name="strValue"> the state value to be cached.</param>
        public bool SetBinderState(string binderGuid, string strKey, string strValue)
        {
            return ApplicationEntryPoint.Invoke(() =>
            {
                // Binder state is keyed by binder GUID and key only, so all workpapers in the
                // binder share it.
                return StateCacheMgr.Instance.SetBinderState(binderGuid, strKey, strValue);
            }, false);
        }

        /// <summary>
        ///   Gets a state value at the Binder level.   Can be accessed through out the UI (WM and TB).
        /// </summary>
        public string GetBinderState(string binderGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() => {
                return StateCacheMgr.Instance.GetBinderState(binderGuid, strKey);
            }, string.Empty);
        }

        /// <summary>
        ///   Discards a state value at the Binder level.
        /// </summary>
        /// <param name="binderGuid"> the binder guid</param>
        /// <param name="strKey"> the key for the document global cache entry.</param>
        public void DiscardBinderState(string binderGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() => {
                StateCacheMgr.Instance.DiscardBinderState(binderGuid, strKey);
            });
        }

        /// <summary>
        ///   Sets a user state value, available to the user throughout the working environment.
        /// </summary>
        public bool SetUserState(string userGuid, string strKey, string strValue)
        {
            return ApplicationEntryPoint.Invoke(() =>
            {
                // User state is keyed by user GUID and key, independent of binder or document.
                return StateCacheMgr.Instance.SetUserState(userGuid, strKey, strValue);
            }, false);
        }

        /// <summary>
        ///   Gets a user state value, available to the user throughout the working environment.
        /// </summary>
        public string GetUserState(string userGuid, string strKey)
        {
            return ApplicationEntryPoint.Invoke(() => {
                return StateCacheMgr.Instance.GetUserState(userGuid, strKey);
            }, string.Empty);
        }

        /// <summary>
        ///   Discards a user state value, available to the user throughout the working environment.
        /// </summary>
        public void DiscardUserState(string userGuid, string strKey)
        {
            ApplicationEntryPoint.Invoke(() => {
                StateCacheMgr.Instance.DiscardUserState(userGuid, strKey);
            });
        }
        #endregion
    }
}
