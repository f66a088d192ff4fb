/*
 * Connects Word-side entry points to trial balance commands: each parameterless static method
 * builds a fresh command context through WordVbaFacade.CreateCommandContext, tagged with one
 * CommandId, and hands it to a single command or event handler. No state is kept in this class, so
 * the methods can be called in any order and each call stands alone. The Functions region returns
 * the command's answer, a date type string or a bool, to the caller. The hotkey region also
 * returns bools. The form and non-form region discards any result, so callers learn nothing of
 * success there.
 */
using System.Diagnostics.CodeAnalysis;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.Office.Events;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.UI.DTO;

namespace Galdalin.TrialBalance.Facade.WordVbaFacade
{
    /// <summary>
    /// The suppression only quiets a code-analysis rule about platform invoke placement. The class
    /// holds no platform invoke declarations and no instance members.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "This is a reflection target, not a direct import.")]
    internal class WordVbaFacadeReflectionTargets
    {

        #region Functions

        /// <summary>
        /// Uses CommandId.None, so the context carries no specific command identity while the link
        /// date format is read.
        /// </summary>
        internal static string GetsDateType()
        {
            return TBLinkDateFormatCommand.Invoke(WordVbaFacade.CreateCommandContext(CommandId.None));
        }

        /// <summary>
        /// Asks the state cache under the CreateWorkBook id rather than a freeze-related id. The
        /// bool comes straight from StateCacheFunctions.
        /// </summary>
        internal static bool IsWorkpaperFrozen()
        {
            return StateCacheFunctions.IsWorkpaperFrozen(WordVbaFacade.CreateCommandContext(CommandId.CreateWorkBook));
        }

        internal static bool TBLinkDrillDown()
        {
            return TBLinkDrillDownCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.TBLinkDrillDown));
        }

        /// <summary>
        /// Named for net income, but it runs the quick view command with the PlugsShowNetIncome id.
        /// </summary>
        internal static bool NetIncome()
        {
            return QuickViewCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.PlugsShowNetIncome));
        }
        #endregion

        #region Optional Hotkey Commands

        /// <summary>
        /// Freeze and unfreeze share one command and differ in two ways: this one passes
        /// WorkpaperFreezeUnFreeze with a first flag of true. The two trailing false flags are the
        /// same in both calls.
        /// </summary>
        internal static bool FreezeLinkOnClick()
        {
            return WorkpaperFreezeUnFreezeCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WorkpaperFreezeUnFreeze), true, false, false);
        }
        /// <summary>
        /// Passes the tagged variant id, WorkpaperTaggedFreezeUnFreeze, with a first flag of false.
        /// </summary>
        internal static bool UnFreezeLinkOnClick()
        {
            return WorkpaperFreezeUnFreezeCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WorkpaperTaggedFreezeUnFreeze), false, false, false);
        }

        internal static bool QuickLink_ActivateUpdates()
        {
            return QuickLinkActivateUpdatesCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.QuickLinkActivateUpdates));
        }
        internal static bool OpenWPRef()
        {
            return WPRefOpenCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WPRefOpen));
        }

        #endregion



        #region Form or NonForm

        /// <summary>
        /// Startup hook. Its context id, AutoExec, is reused by cmdApplication_Quit below.
        /// </summary>
        internal static void AutoExec()
        {
            WordApplicationEvents.AutoExec(WordVbaFacade.CreateCommandContext(CommandId.AutoExec));
        }
        /// <summary>
        /// Goes through InvokeWithStateMgr instead of a plain Invoke, under the RefreshTBLinking
        /// id.
        /// </summary>
        internal static void Refresh_Links()
        {
            WorkpaperRefreshCommandWord.InvokeWithStateMgr(WordVbaFacade.CreateCommandContext(CommandId.RefreshTBLinking));
        }
        /// <summary>
        /// SetBeforePrint, SetAfterPrint and BeforePrint all use CommandId.None. The first two
        /// reach the print command, while BeforePrint reaches the application events handler.
        /// </summary>
        internal static void SetBeforePrint()
        {
            WorkpaperPrintCommandWord.SetBeforePrint(WordVbaFacade.CreateCommandContext(CommandId.None));
        }
        internal static void SetAfterPrint()
        {
            WorkpaperPrintCommandWord.SetAfterPrint(WordVbaFacade.CreateCommandContext(CommandId.None));
        }
        internal static void BeforePrint()
        {
            WordApplicationEvents.BeforePrint(WordVbaFacade.CreateCommandContext(CommandId.None));
        }
        /// <summary>
        /// Any result of the replace command is dropped, as with every void method below.
        /// </summary>
        internal static void Replace_Links()
        {
            TBLinkReplaceCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.ReplaceTBLink));
        }

        internal static void Classifications()
        {
            ClassificationsCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.AccountClassifications));
        }

        internal static void COA_Grouping()
        {
            AccountGroupingsCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.AccountGroupAssignment));
        }

        internal static void TB_Col_Setup()
        {
            ColumnSetupCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.ColumnSetup));
        }

        internal static void JE_Entry()
        {
            JournalEntryDetailsCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.AcJEDetail));
        }

        internal static void JE_Summary()
        {
            JournalEntrySummaryCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.AcJESummary));
        }

        internal static void AccountOperations()
        {
            ChartOfAccountsCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.ChartOfAccounts));
        }

        internal static void WU_JE()
        {
            WriteupJournalEntryDetailsCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WrkPrepareJounalEntries));
        }

        internal static void PublishWorkbook()
        {
            WorkpaperPublishCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WorkpaperPublish));
        }

        internal static void Paste_Import_Wizard()
        {
            ImportConversionWizardCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.TBImportWizard));
        }

        internal static void Funds_Setup()
        {
            FundsSetupCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.FundsSetup));
        }

        /// <summary>
        /// Passes the WPInsertFootNote context to MELRILIXFootnoteInsertCommandWord.
        /// </summary>
        internal static void InsertMillerFootNote()
        {
            MELRILIXFootnoteInsertCommandWord.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WPInsertFootNote));
        }

        internal static void CreateWPNote()
        {
            WorkpaperNoteCreateCommand.Invoke(WordVbaFacade.CreateCommandContext(CommandId.WorkpaperNoteCreate));
        }

        /// <summary>
        /// Calls Toggle, so each call flips form protection rather than setting a fixed state. It
        /// uses CommandId.None.
        /// </summary>
        internal static void ProtectForm()
        {
            FormProtectionCommandWord.Toggle(WordVbaFacade.CreateCommandContext(CommandId.None));
        }

        /// <summary>
        /// Quit runs under CommandId.AutoExec, the same id the startup hook uses.
        /// </summary>
        internal static void cmdApplication_Quit()
        {
            WordApplicationEvents.Quit(WordVbaFacade.CreateCommandContext(CommandId.AutoExec));
        }

        internal static void ShowTickmark()
        {
            TickmarkToolbarCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.TickmarkInsert));
        }

        /// <summary>
        /// Uses InvokeNonmodal, as WPReference does, instead of the Invoke used by most other
        /// methods here.
        /// </summary>
        internal static void TBLinkFunction()
        {
            TBLinkInsertCommandWord.InvokeNonmodal(WordVbaFacade.CreateCommandContext(CommandId.TBLinkAdd));
        }

        internal static void ImportConsolidate()
        {
            ConsolidateCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.ConsolidateAccounts));
        }

        /// <summary>
        /// Opens help under the HTMLWPHelp id.
        /// </summary>
        internal static void fensaTia_Help()
        {
            HelpCommand.Invoke(WordVbaFacade.CreateCommandContext(CommandId.HTMLWPHelp));
        }

        internal static void Tickmark()
        {
            TickmarkDefinitionCommandOffice.Invoke(WordVbaFacade.CreateCommandContext(CommandId.TickmarkDefinitions));
        }

        internal static void WPReference()
        {
            WPRefInsertCommandWord.InvokeNonmodal(WordVbaFacade.CreateCommandContext(CommandId.WPRefInsert));
        }

        /// <summary>
        /// The last entry point, pasting a link under the TBLinkPaste id. It follows the same
        /// pattern of one context and one call.
        /// </summary>
        internal static void Get_Paste_TB_Link_For()
        {
            TBLinkPasteCommandWord.Invoke(WordVbaFacade.CreateCommandContext(CommandId.TBLinkPaste));
        }
        #endregion
    }

}
