/*
 * Exposes parameterless public entry points that each run one trial balance or workpaper command.
 * Every method builds a command context from a CommandId via CreateCommandContext and runs the
 * command inside a lambda passed to ApplicationEntryPoint.Invoke, so each command runs under that
 * wrapper rather than being called directly. The methods share no state here; each call is
 * independent and may come in any order. Some CommandId values are shared by paired methods, and
 * several methods use CommandId.CommandNone.
 */
#region

using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.Facade
{
    // ReSharper disable once InconsistentNaming
    public partial class ExcelVbaFacade
    {
        #region Public Methods and Operators

        /// <summary>
        /// This is the only method that returns a value. It passes the literal 0 to
        /// ApplicationEntryPoint.Invoke along with the lambda, and returns whatever int that call
        /// yields.
        /// </summary>
        public int Get_Paste_Tb_Link()
        {
            return
                ApplicationEntryPoint.Invoke(() =>
                    TBLinkPasteCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command37)), 0);
        }

        /// <summary>
        /// Both combo box handlers pass ConfigurableExceptionHandler.Show.Never to Invoke, which no
        /// other method here does. The other methods rely on Invoke's default for that setting.
        /// </summary>
        public void LeftOperationWithSetDirtyFlag1()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    ComboBoxCommandExcel.ViewChanged(this.CreateCommandContext(CommandId.CommandNone)),
                ConfigurableExceptionHandler.Show.Never);
        }

        /// <summary>
        /// This handler differs from LeftOperationWithSetDirtyFlag1 only in calling
        /// GroupingListChanged instead of ViewChanged. The context it builds is the same
        /// CommandNone context.
        /// </summary>
        public void LeftOperationWithSetDirtyFlag2()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    ComboBoxCommandExcel.GroupingListChanged(this.CreateCommandContext(CommandId.CommandNone)),
                ConfigurableExceptionHandler.Show.Never);
        }

        public void OpenWPRef()
        {
            ApplicationEntryPoint.Invoke(() => WPRefOpenCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command62)));
        }

        /// <summary>
        /// Unlike OpenWPRef, which calls Invoke, this calls InvokeNonmodal on the insert command.
        /// It uses its own CommandId, Command61.
        /// </summary>
        public void WPReference()
        {
            ApplicationEntryPoint.Invoke(
                () => WPRefInsertCommandExcel.InvokeNonmodal(this.CreateCommandContext(CommandId.Command61)));
        }

        public void TB_Col_Setup()
        {
            ApplicationEntryPoint.Invoke(() => ColumnSetupCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command29)));
        }

        public void Classifications()
        {
            ApplicationEntryPoint.Invoke(
                () => ClassificationsCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command3)));
        }

        public void COA_Grouping()
        {
            ApplicationEntryPoint.Invoke(
                () => AccountGroupingsCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command1)));
        }

        public void AccountOperations()
        {
            ApplicationEntryPoint.Invoke(
                () => ChartOfAccountsCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command2)));
        }

        public void Replace_Links()
        {
            ApplicationEntryPoint.Invoke(
                () => TBLinkReplaceCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command39)));
        }

        /// <summary>
        /// The three boolean arguments are fixed literals, so this entry point always runs the
        /// refresh with the same options. Its Command55 id is also used by JE_EntryLinkRefreshAll.
        /// </summary>
        public void Refresh_OnClick()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    WorkpaperRefreshCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command55), false, true, false));
        }

        public void SpellCheck_OnClick()
        {
            ApplicationEntryPoint.Invoke(
                () => SpellCheckCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command56)));
        }

        /// <summary>
        /// The second argument is passed as null here. JE_EntryLinkAdd reuses the same Command17 id
        /// but calls InvokeLinkAdd, which takes only the context.
        /// </summary>
        public void JE_Entry()
        {
            ApplicationEntryPoint.Invoke(
                () => JournalEntryDetailsCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command17), null));
        }

        public void JE_EntryLinkAdd()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    JournalEntryDetailsCommandOffice.InvokeLinkAdd(this.CreateCommandContext(CommandId.Command17)));
        }

        /// <summary>
        /// This shares Command18 with JE_Summary. It calls InvokeLinkEdit instead of Invoke and
        /// passes no second argument.
        /// </summary>
        public void JE_SummaryLinkEdit()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    JournalEntrySummaryCommandOffice.InvokeLinkEdit(
                        this.CreateCommandContext(CommandId.Command18)));
        }

        public void JE_EntryLinkRefreshAll()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    JournalEntryLinksRefreshAllCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command55)));
        }

        /// <summary>
        /// As in JE_Entry, the extra argument is null. The context carries Command18, the id
        /// JE_SummaryLinkEdit also uses.
        /// </summary>
        public void JE_Summary()
        {
            ApplicationEntryPoint.Invoke(
                () => JournalEntrySummaryCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command18), null));
        }

        /// <summary>
        /// This uses CommandNone rather than a numbered id, like the combo box handlers and both
        /// report creators.
        /// </summary>
        public void QuickLink_JumpToTaxByGroup()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    QuickLinkJumpCommandExcel.InvokeJumpToTax(this.CreateCommandContext(CommandId.CommandNone)));
        }

        public void QuickLink_ActivateUpdates()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    QuickLinkActivateUpdatesCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command24)));
        }

        public void Paste_Import_Wizard()
        {
            ApplicationEntryPoint.Invoke(
                () => ImportConversionWizardCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command16)));
        }

        public void CheckSourceTB()
        {
            ApplicationEntryPoint.Invoke(
                () => ImportCheckSourceTBCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command8)));
        }

        public void ImportTB()
        {
            ApplicationEntryPoint.Invoke(
                () => ImportEngagementTBCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command9)));
        }

        /// <summary>
        /// This and Create_TBReport call two different methods on the same report command, and both
        /// pass a CommandNone context.
        /// </summary>
        public void Create_JEReport()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    EnhancedReportCreateCommandOffice.InvokeCreateJeReport(
                        this.CreateCommandContext(CommandId.CommandNone)));
        }

        public void Create_TBReport()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    EnhancedReportCreateCommandOffice.InvokeCreateTbReport(
                        this.CreateCommandContext(CommandId.CommandNone)));
        }

        public void ImportConsolidate()
        {
            ApplicationEntryPoint.Invoke(
                () => ConsolidateCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command4)));
        }

        public void LeadSheet_Property()
        {
            ApplicationEntryPoint.Invoke(
                () => WorkbookPropertiesCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command51)));
        }

        /// <summary>
        /// The write-up journal entry command gets Command41, separate from the Command17 id used
        /// by JE_Entry.
        /// </summary>
        public void WU_JE()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    WriteupJournalEntryDetailsCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command41)));
        }

        public void JE_WriteUp_Report()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    LegacyReportWriteupCreateCommandOffice.Invoke(this.CreateCommandContext(CommandId.Command21)));
        }

        /// <summary>
        /// This builds a Command31 context for the copy command, while pasting a link goes through
        /// Get_Paste_Tb_Link with Command37.
        /// </summary>
        public void Copy_TB_Link()
        {
            ApplicationEntryPoint.Invoke(
                () =>
                    TBLinkCopyCommandExcel.Invoke(this.CreateCommandContext(CommandId.Command31)));
        }

        #endregion
    }
}
