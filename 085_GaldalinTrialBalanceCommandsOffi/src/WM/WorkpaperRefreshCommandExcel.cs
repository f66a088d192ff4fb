/*
 * Refreshes the data in an Excel workpaper, trial balance or report, and restores protection
 * afterwards. InvokeFromWm first runs ValidateInvokeFromWm, which can skip the refresh for
 * add-ins, templates or disabled auto-refresh settings; otherwise it calls Invoke. Invoke rejects
 * frozen workpapers, removes workbook structure protection once per binder and workpaper pair,
 * then unprotects the sheet with screen updating, page-break preview, iteration and events
 * switched off. It then clears cached context data and hands off to the trial balance, report or
 * generic refresh. The sheet and workbook are reprotected in a finally block.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.DataAccessInterface;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using ErrorMessageException = Galdalin.TrialBalance.Infrastructure.ErrorMessageException;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
	public class WorkpaperRefreshCommandExcel
	{
		/// <summary>
		/// Holds binder GUID plus workpaper GUID strings for the life of the process, so
		/// RepairProtection runs at most once per pair; entries are never removed.
		/// </summary>
		private static readonly List<string> WorkpapersWithNoSystemProtectionRepaired = new List<string>();

		/// <summary>
		/// Returns false when no refresh should happen; InvokeFromWm turns that into a true result,
		/// so the caller carries on as if refresh succeeded.
		/// </summary>
		private static bool ValidateInvokeFromWm( ICommandContextExcel commandContext, bool printing )
		{
			if ( commandContext.Workbook == null || commandContext.Workbook.IsAddin || commandContext.Workbook.Name.Contains( ".xlt" ) )
			{
				return false;
			}

			if ( commandContext.ExcelApp.Visible )
			{
				commandContext.BringWorkbookToTop();
			}

			if ( printing )
			{
				if ( !TBSettings.GetAutoRefreshOnPrint() )
				{
					// Even with auto-refresh on print disabled, the sheet's protection is cycled
					// before skipping.
					RepairOutliningInProtectedWorksheet( commandContext );
					return false;
				}
			}
			else
			{
				// After this message, validation does not stop and still goes on to the
				// auto-refresh check below.
				if ( commandContext.Workpaper.IsLocked || commandContext.Workbook.ReadOnly || commandContext.Workpaper.IsReadOnly ||
						 WorkpaperEntityQueries.IsShadowWorkpaper( commandContext.WorkpaperFullPath ) || commandContext.Binder.IsFinalized ||
						 commandContext.Workpaper.IsInTrashOrConflict )
				{
					// Trial balances and offline preparer workpapers get the TB wording; all other
					// workpapers get the workpaper wording.
					ErrorHandler.DisplayMessageBox( !commandContext.Workpaper.IsTrialBalance && commandContext.Workpaper.WorkpaperType !=
							WorkpaperType.OffLinePreparerWorkpaper
							? MessageId.CannotUpdateReadOnlyWorkpaper
							: MessageId.CannotUpdateReadOnlyTB );
				}

				if ( !TBSettings.GetAutoRefresh() )
				{
					RepairOutliningInProtectedWorksheet( commandContext );
					return false;
				}
			}

			if ( commandContext.Workpaper.IsLSReport )
			{
				// A report finds its source trial balance through the workbook's custom document
				// property named TBGUID.
				AlternateWorkpaperGuid tbGuid = ( AlternateWorkpaperGuid )commandContext.Workbook.GetWorkbookCDPAsString( "TBGUID" );
				var tb = commandContext.Binder.GetTrialBalance( tbGuid );
				if ( tb == null || tb.IsInTrashOrConflict )
				{
					throw new ErrorMessageException( MessageId.ReportSourceMissing5, MsgBoxStyle.Information );
				}
			}

			return true;
		}

		public static bool InvokeFromWm( ICommandContextExcel commandContext, bool printing )
		{
			if ( !ValidateInvokeFromWm( commandContext, printing ) )
			{
				return true;
			}

			// The printing flag is passed twice, so a print-triggered refresh also refreshes all
			// sheets.
			return Invoke( commandContext, printing, true, printing );
		}

		/// <summary>
		/// Sets continuePrinting only when a frozen workpaper is being printed with messages shown:
		/// any answer but No keeps printing going.
		/// </summary>
		private static bool CanRefreshWorkpaper( ICommandContextExcel commandContext, bool displayMessageBox, bool printing, ref bool continuePrinting )
		{
			if ( !commandContext.IsWorkpaper )
			{
				throw new ErrorMessageException( MessageId.CommandRequiresWorkpaperOrAdjustment1 );
			}

			if ( commandContext.Workpaper.IsFrozen )
			{
				if ( displayMessageBox )
				{
					if ( printing )
					{
						continuePrinting =
							ErrorHandler.DisplayMessageBox( MessageId.AutoRefreshSettingDisabledForFrozenWkOnPrint, MsgBoxStyle.YesNo ) != (int)MsgBoxResult.No;
						return false;
					}

					throw new ErrorMessageException( MessageId.WorkpaperFrozenCommandInvalid );
				}

				return false;
			}

			return true;
		}


		public static bool Invoke( ICommandContextExcel commandContext, bool refreshAllSheet, bool displayMessageBox, bool printing = false )
		{
			// Starts as printing so that a silently skipped frozen workpaper returns true when
			// printing and false otherwise.
			bool continuePrinting = printing;

			if ( !CanRefreshWorkpaper( commandContext, displayMessageBox, printing, ref continuePrinting ) )
			{
				return continuePrinting;
			}

			if ( commandContext.Workbook.Name.Contains( ".xlt" ) )
			{
				return true;
			}

			if ( commandContext.ExcelApp.Visible )
			{
				commandContext.BringWorkbookToTop();
			}

			RepairProtection( commandContext );

			using ( new ScopeExcelScreenUpdating( commandContext.ExcelApp, false ) )
			using ( new ScopeExcelPageBreakPreview( commandContext.ExcelApp, false ) )
			using ( new ScopeExcelIteration( commandContext.ExcelApp, false ) )
			using ( new ScopeExcelEnableEvents( commandContext.ExcelApp, false ) )
			{
				ExcelProtection excelProtection = new ExcelProtection();
				try
				{
					ProtectionStatus status = excelProtection.UnprotectSheet( commandContext.Sheet, commandContext.IsEnhancedReport );
					// Workbook-level unprotection is skipped when the sheet reports
					// ProtectedNotByNoSystem.
					if ( status != ProtectionStatus.ProtectedNotByNoSystem )
					{
						ExcelProtection.UnprotectWorksheetIfNeeded( commandContext.Workbook, refreshAllSheet );
					}

					// Clearing the shared context cache makes the refresh below read current data
					// instead of cached values.
					using ( IContext context = Context.Instance )
					{
						context.ClearCachedData();
					}

					if ( commandContext.Workpaper.IsTrialBalance )
					{
						RefreshTrialBalance( commandContext, refreshAllSheet );
					}
					else if ( commandContext.Workpaper.IsLSReport )
					{
						Report.RunRefreshWithStateMgr( commandContext, refreshAllSheet );
						// Reports run their state-managed refresh first, then the generic workbook
						// refresh with its third argument set to false.
						ExcelRefresh.RefreshWorkpaper( commandContext, refreshAllSheet, false );
					}
					else
					{
						ExcelRefresh.RefreshWorkpaper( commandContext, refreshAllSheet );
					}
				}
				finally
				{
					// Runs even when a refresh throws, so the sheet and workbook are not left
					// unprotected.
					excelProtection.ReprotectSheet( commandContext.Sheet );
					ExcelProtection.ProtectWorkbookIfNeeded( commandContext );
				}
			}

			return true;
		}

		private static void RepairProtection( ICommandContextExcel commandContext )
		{
			try
			{
				// Only structure-protected, non-enhanced, non-trial-balance workpapers not yet in
				// the list are handled.
				if ( !commandContext.Workbook.ProtectStructure || !commandContext.IsWorkpaper || commandContext.IsEnhancedReport ||
						 commandContext.Workpaper.IsTrialBalance ||
						 WorkpapersWithNoSystemProtectionRepaired.Contains( commandContext.BinderGuid + commandContext.WorkpaperGuid ) )
				{
					return;
				}

				// The key is recorded before unprotecting, so a failed attempt is not retried on
				// later refreshes.
				WorkpapersWithNoSystemProtectionRepaired.Add( commandContext.BinderGuid + commandContext.WorkpaperGuid );
				using ( new ScopeEnhancedClipboardHelper() )
				{
					// An InvalidOperationException from here or the checks above is caught and
					// ignored.
					commandContext.Workbook.Unprotect( "NoSystem" );
				}
			}
			catch ( InvalidOperationException ) { }
		}

		private static void RepairOutliningInProtectedWorksheet( ICommandContextExcel commandContext )
		{
			try
			{
				if ( !commandContext.Sheet.ProtectContents )
				{
					return;
				}

				// The block is empty, so the scope's constructor and Dispose do all the work,
				// cycling the sheet's protection.
				using ( new ScopeExcelSheetProtection( commandContext.Sheet, commandContext.IsEnhancedReport, false ) )
				{
				}
			}
			catch ( InvalidOperationException )
			{
			}
		}

		private static void RefreshTrialBalance( ICommandContextExcel commandContext, bool refreshAllSheet )
		{
			using ( new ScopeEnhancedClipboardHelper() )
			{
				// Edit mode is switched off before the trial balance refresh runs, and both steps
				// run inside the clipboard helper scope.
				TrialBalanceEditModeCommandExcel.InvokeOff( commandContext );
				TrialBalanceWorkbook.RunRefreshWithStateMgr( commandContext, refreshAllSheet );
			}
		}
	} // class
} // namespace
