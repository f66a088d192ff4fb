/*
 * Forwards Excel application events, command bar button clicks and workbook commands from the VBA
 * side into the trial balance command layer. Each public method does its work inside a lambda
 * passed to ApplicationEntryPoint.Invoke rather than calling the command directly. Most of them
 * first build a CommandContext through CreateCommandContext, tagged with a CommandId and sometimes
 * a workbook or sheet. Methods that return bool pass false as the extra argument to Invoke and
 * return whatever Invoke yields. When an event has a ref flag, its value goes into a local before
 * the call and is copied back after it.
 */
namespace Galdalin.TrialBalance.Facade
{
    using System;
    using Microsoft.Office.Interop.Excel;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Core;
    using Galdalin.TrialBalance.BL.Enums;
    using Galdalin.TrialBalance.BL.Exceptions;
    using Galdalin.TrialBalance.BL.Jobs;
    using Galdalin.TrialBalance.BL.Manifest;
    using Galdalin.TrialBalance.BL.Office;
    using Galdalin.TrialBalance.BL.Reports;
    using Galdalin.TrialBalance.BL.Template;
    using Galdalin.TrialBalance.Commands;
    using Galdalin.TrialBalance.Commands.Office;
    using Galdalin.TrialBalance.Commands.Office.Unlinked;
    using Galdalin.TrialBalance.Commands.Office.Unlinked.Home;
    using Galdalin.TrialBalance.Commands.Office.WM;
    using Galdalin.TrialBalance.Commands.Unlinked;
    using Galdalin.TrialBalance.Commands.Unlinked.Home;
    using Galdalin.TrialBalance.Commands.Unlinked.Tasks;
    using Galdalin.TrialBalance.CoreXL;
    using Galdalin.TrialBalance.Import;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.LegacyReports;
    using Galdalin.TrialBalance.LegacyReports.Reports;
    using Galdalin.TrialBalance.UI;
    using Galdalin.TrialBalance.UI.CoreXL;
    using Microsoft.Office.Core;
    using Galdalin.TrialBalance.BL.Util;
    using Galdalin.TrialBalance.Commands.Office.TB;
    using Galdalin.TrialBalance.Commands.Unlinked.Report;
    using CommandContext = Galdalin.TrialBalance.BL.CommandContext;
    using WorkbookTypeEx = Galdalin.TrialBalance.BL.Enums.WorkbookType;
    using WorkpaperOutput = Galdalin.TrialBalance.BL.Enums.WorkpaperOutput;
    using WorkpaperStatus = Galdalin.TrialBalance.BL.Enums.WorkpaperStatus;

	public partial class ExcelVbaFacade
    {
        #region Excel Application Events

        /// <summary>
        /// Every application event handler here builds its context with CommandId.RefreshTB,
        /// whichever event fired; only the workbook or sheet attached to it changes.
        /// </summary>
        public void appevent_SheetChange(object sheet, Range target)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					// The `as` cast yields null when the changed sheet is not a Worksheet, so the
					// context is then created with a null sheet instead of throwing.
					ExcelApplicationEvents.SheetChange(CreateCommandContext(CommandId.RefreshTB, sheet: sheet as Worksheet), target);
				});
		}

		public void appevent_WorkbookBeforePrint(Workbook workbook, bool cancel)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ExcelApplicationEvents.WorkbookBeforePrint(CreateCommandContext(CommandId.RefreshTB, workbook: workbook))  ;
				});
		}

		public void appevent_WorkbookOpen(Workbook workbook)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ExcelApplicationEvents.WorkbookOpen(CreateCommandContext(CommandId.RefreshTB, workbook: workbook));
				});
		}

		public void appevent_WorkbookActivate(Workbook workbook)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ExcelApplicationEvents.WorkbookActivate(CreateCommandContext(CommandId.RefreshTB, workbook: workbook), workbook);
				});
		}
	
		/// <summary>
		/// Excel reads cancel after this returns, so a cancel set by
		/// ExcelApplicationEvents.WorkbookBeforeSave has to reach the caller's ref parameter.
		/// </summary>
		public void appevent_WorkbookBeforeSave(Workbook workbook, bool saveAsUI, ref bool cancel)
		{
			// C# does not allow a ref parameter to be captured by a lambda, so the flag goes into
			// a local that the lambda can pass on by ref.
			bool cancelValue = cancel;
			ApplicationEntryPoint.Invoke(() =>
				{
					ExcelApplicationEvents.WorkbookBeforeSave(CreateCommandContext(CommandId.RefreshTB, workbook: workbook), ref cancelValue);
				});
			// The local is copied back only after Invoke returns; skipping this step would lose
			// any cancel set by the event code.
			cancel = cancelValue;
		}

		public void appevent_WorkbookBeforeClose(Workbook workbook, ref bool cancel)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ExcelApplicationEvents.WorkbookBeforeClose(CreateCommandContext(CommandId.RefreshTB, workbook: workbook));
				});
		}

        #endregion

        #region Command Events

        /// <summary>
        /// The three print handlers call ExcelCommandEvents with no context and never read or set
        /// cancelDefault.
        /// </summary>
        public void m_btnPrint_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
		{
			ApplicationEntryPoint.Invoke(() =>
				{ 
					Galdalin.TrialBalance.Commands.Office.ExcelCommandEvents.OnPrint();
				});
		}

		public void m_btnPrintMenu_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					Galdalin.TrialBalance.Commands.Office.ExcelCommandEvents.OnPrintFromMenu();
				});
		}

		public void m_btnPrintPreview_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					Galdalin.TrialBalance.Commands.Office.ExcelCommandEvents.OnPrintPreview();
				});
		}

		public void m_btnShareWorkbook_Click(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault)
		{
			// Same local-copy pattern as the before-save handler, so that OnShareWorkbook can
			// change cancelDefault through the lambda.
			bool cancelDefaultValue = cancelDefault;
			ApplicationEntryPoint.Invoke(() =>
                            {
                                Galdalin.TrialBalance.Commands.Office.ExcelCommandEvents.OnShareWorkbook(CreateCommandContext(CommandId.ShareWorkbook), ref cancelDefaultValue);
                            });
			cancelDefault = cancelDefaultValue;
		}

        #endregion

        #region Commands

        /// <summary>
        /// Freeze and unfreeze share one command; the bool right after the context picks the
        /// direction, and fromWm and multipleWorkpapers are passed through unchanged.
        /// </summary>
        public bool FreezeWorkpaper(bool fromWm, bool multipleWorkpapers)
        {
			return ApplicationEntryPoint.Invoke(() =>
				{
					// true here selects freezing, paired with the WMWorkpaperFreeze id.
					return WorkpaperFreezeUnFreezeCommandOffice.Invoke(CreateCommandContext(CommandId.WMWorkpaperFreeze), true, fromWm, multipleWorkpapers);
				}, false);
        }

        public bool PublishWorkbook()
        {

			return ApplicationEntryPoint.Invoke(() =>
				{
					return WorkpaperPublishCommandOffice.Invoke(CreateCommandContext(CommandId.WMWorkpaperPublish));
				}, false);
        }

        public bool UnFreezeWorkpaper(bool fromWm, bool multipleWorkpapers)
        {
			return ApplicationEntryPoint.Invoke(() =>
				{
					// false here selects unfreezing, paired with the WMWorkpaperUnFreeze id.
					return WorkpaperFreezeUnFreezeCommandOffice.Invoke(CreateCommandContext(CommandId.WMWorkpaperUnFreeze), false, fromWm, multipleWorkpapers);
				}, false);
        }

        /// <summary>
        /// Uses the same WMWorkpaperUnFreeze id as UnFreezeWorkpaper but a separate entry method,
        /// and passes no fromWm or multiple-workpaper flags.
        /// </summary>
        public bool UnFreezeWorkpaperForSaveAsTemplate()
        {
			return ApplicationEntryPoint.Invoke(() =>
			{
				return WorkpaperFreezeUnFreezeCommandOffice.InvokeUnfreezeForSaveAsTemplate(CreateCommandContext(CommandId.WMWorkpaperUnFreeze));
			}, false);
        }

		/// <summary>
		/// Paste_Import_Setup, FundsSetup and Paste_Fund_Import each open their command under their
		/// own TB CommandId.
		/// </summary>
		public void Paste_Import_Setup()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ImportConversionWizardCommandOffice.InvokePasteTrialBalance(CreateCommandContext(CommandId.TBAccountImport));
				});
		}

		public void FundsSetup()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					FundsSetupCommandOffice.Invoke(CreateCommandContext(CommandId.TBAccountFunds));
				});
		}

		public void Paste_Fund_Import()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					ImportPasteFundsCommandExcel.Invoke(CreateCommandContext(CommandId.TBImportPasteFunds));
				});
		}

		public void FundsSelection()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					EnhancedReportFundsColumnsCommandExcel.Invoke(CreateCommandContext(CommandId.TBFundsColumnSelection));
				});
		}

		/// <summary>
		/// The insert command is reached through the WMWorkpaperInsert id.
		/// </summary>
		public void SaveToEngagementBinder()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					WorkpaperInsertCommandExcel.Invoke(CreateCommandContext(CommandId.WMWorkpaperInsert));
				});
		}

		public void ChangeReportSheetName()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					CustomSheetNameCommandExcel.Invoke(CreateCommandContext(CommandId.Print));
				});
		}

		public void TBLinkDrillDown()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					TBLinkDrillDownCommandOffice.Invoke(CreateCommandContext(CommandId.TBLinkPopup));
				});
		}

        /// <summary>
        /// GLCurrent and GLYTD both build a context with CommandId.GeneralLedger; only the entry
        /// method on the general ledger command tells the current period apart from year to date.
        /// </summary>
        public void GLCurrent()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					LegacyReportGeneralLedgerCreateCommandOffice.InvokeForGLCurrent(CreateCommandContext(CommandId.GeneralLedger));
				});
		}

        public void GLYTD()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					LegacyReportGeneralLedgerCreateCommandOffice.InvokeForGLYTD(CreateCommandContext(CommandId.GeneralLedger));
				});
		}

        /// <summary>
        /// Opens the quick view command under the TBEnhancedReports id.
        /// </summary>
        public void NetIncome()
		{
			ApplicationEntryPoint.Invoke(() =>
				{
					QuickViewCommandOffice.Invoke(CreateCommandContext(CommandId.TBEnhancedReports));
				});
		}

        #endregion
    }
}
