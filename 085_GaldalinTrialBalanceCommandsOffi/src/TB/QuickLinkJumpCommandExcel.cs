/*
 * Jumps between a trial balance workbook and tax software through quick links in Excel. The jump
 * to tax checks for an active workpaper, then hands off to TBQuickLinkJump. The jump back runs
 * under the trial balance state manager: it finds the trial balance and its workbook, activates
 * it, minimizes a normal or maximized Excel window and brings the workbook to top, then selects
 * the second sheet and the tax view and grouping list. If either combo box was repopulated, the
 * workpaper is refreshed before jumping to the quick link code. A separate check reports whether
 * another process blocks the jump.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;
using System;
using Microsoft.CSharp.RuntimeBinder;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
	public static class QuickLinkJumpCommandExcel
	{
		/// <summary>
		/// Throws an ErrorMessageException when no workbook is active or the active one is not a
		/// workpaper.
		/// </summary>
		public static void InvokeJumpToTax( ICommandContextExcel commandContext )
		{
			if ( commandContext.Workbook == null )
				throw new ErrorMessageException( MessageId.NoActiveWorkbook );

			if ( !commandContext.IsWorkpaper )
				throw new ErrorMessageException( MessageId.NotOnWorkpaperShowFunctionnal );

			TBQuickLinkJump tbQuickLinkJump = new TBQuickLinkJump();
			tbQuickLinkJump.JumpToTax( commandContext );
		}

		public static bool InvokeJumpFromTax( ICommandContextExcel commandContext, Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid, string quikLinkCode )
		{
			bool result = false;
			bool viewRefreshNeeded = false;
            bool groupRefreshNeeded = false;

			// Run executes inside the TbQuickLinkJumpToWorkpaper state, and the delegate captures
			// its result and refresh flags, so they are read only after the state manager returns.
			BL.TBStateMgr.Run( commandContext, TBProcess.TbQuickLinkJumpToWorkpaper, 
				delegate 
				{ 
					result = Run( commandContext, binderGuid, workpaperGuid, out viewRefreshNeeded, out groupRefreshNeeded );
				} );
									
			if ( !result )
				return false;

			// The refresh and the final jump use a new context built from the Excel application
			// alone, not the caller's context.
			ICommandContextExcel wmCommandContext = CommandContextExcel.CreateInstance( BL.Office.ExcelInProcGlobals.ExcelApp, BL.Enums.CommandOrigin.CommandOriginFormMenu, BL.Enums.CommandId.CommandIdUnknown );

			// A refresh is needed only when Run reported that the view or grouping list combo box
			// was repopulated.
			if ( viewRefreshNeeded || groupRefreshNeeded )
				WM.WorkpaperRefreshCommandExcel.Invoke( wmCommandContext, false, false, false );

			TBQuickLinkJump tbQuickLinkJump = new TBQuickLinkJump();
			return tbQuickLinkJump.JumpFromTax( wmCommandContext, quikLinkCode );
		}
		
		private static bool Run( ICommandContextExcel commandContext, Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid, out bool viewRefreshNeeded, out bool groupRefreshNeeded )
		{
			try
			{
				viewRefreshNeeded = false;
				groupRefreshNeeded = false;
			
				using ( var context = Context.Instance )
				{
					// Returning false when the trial balance or its workbook is not found makes
					// the caller skip both the refresh and the jump.
					var trialBalance = context.GetTrialBalance( binderGuid, workpaperGuid );
					if ( trialBalance == null )
						return false;

					var workbook = ExcelGlobalFunctions.GetWorkbookByGuids( commandContext.ExcelApp, binderGuid, workpaperGuid );
					if ( workbook == null )
						return false;

					ICommandContextExcel tbCommandContext = CommandContextExcel.CreateInstance( ExcelInProcGlobals.ExcelApp, workbook, workbook.ActiveSheet, BL.Enums.CommandOrigin.CommandOriginFormMenu, BL.Enums.CommandId.CommandIdUnknown );

					if ( !SwitchToTb( tbCommandContext ) )
						return false;

					// The window is minimized only from the normal or maximized state; any other
					// state is left unchanged.
					if ( tbCommandContext.ExcelApp.WindowState == Microsoft.Office.Interop.Excel.XlWindowState.xlNormal || tbCommandContext.ExcelApp.WindowState == Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized )
						tbCommandContext.ExcelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;
				
					ExcelGlobalFunctions.BringWorkbookToTop( tbCommandContext );

					int tbId = trialBalance.TaxSoftwareInterface.TbView.Id;
					int groupingListId = trialBalance.TaxSoftwareInterface.GroupingList.Id;

					// The && chain stops at the first failing step, so the later combo boxes are
					// not touched; skipped out flags keep the false set at the top of Run.
					if ( !( SwitchToSheet( tbCommandContext, 2 ) && SwitchToView( tbCommandContext, tbId, out viewRefreshNeeded ) && SwitchToGroupingList( tbCommandContext, groupingListId, out groupRefreshNeeded ) ) )
						return false;

					return true;
				}
			}
			catch
			{
				throw;
			}
		}

        public static string CheckQuikLinkTbStateFromWm( ICommandContextExcel commandContext )
        {
            try
            {
                // Returns null when no process blocks the request, otherwise the error message for
                // the blocking process.
                BL.TBStateInfo stateInfo = TBStateMgr.GlobalInstance.FindTBStateWhichPreventsRequest( commandContext.TBLocation, TBProcess.TbQuickLinkJumpToWorkpaper, (string) commandContext.BinderGuid );
                return stateInfo.eTBProcess != TBProcess.TBProcessNone ? TBStateMgr.GetErrorMessage( stateInfo.eTBProcess ) : null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Activates the workbook with Excel events disabled and refreshes menus; any exception is
        /// turned into false.
        /// </summary>
        private static bool SwitchToTb( ICommandContextExcel commandContext )
		{
			try
			{
				if ( commandContext.ExcelApp.ActiveWorkbook != commandContext.Workbook )
				{
					using ( var scopeExcelDisableEvents = new CommonLibrary.Office.Excel.ScopeExcelEnableEvents( commandContext.ExcelApp, false ) )
					{
						commandContext.Workbook.Activate();
						ExcelCommandBarHelper.RefreshMenusAndToolbars( commandContext );
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		private static bool SwitchToSheet( ICommandContextExcel commandContext, int index )
		{
			try
			{
				// If the sheet at this index is already active, nothing is activated and events
				// stay as they are.
				if ( commandContext.Workbook.ActiveSheet.Index == index )
					return true;
								
				using ( new CommonLibrary.Office.Excel.ScopeExcelEnableEvents( commandContext.ExcelApp, false ) )
					commandContext.Workbook.Sheets[ index ].Activate();
				
				return true;
			}
			catch
			{
				return false;
			}
		}

		private static bool SwitchToView( ICommandContextExcel commandContext, int viewId, out bool refreshNeeded )
		{
			try
			{
				// The out flag is the combo box helper's return value; success also requires the
				// helper's current ViewId to equal the requested id afterwards.
				refreshNeeded = ExcelCommandBarHelper.PopulateViewComboBox( commandContext, viewId );

				if ( ExcelCommandBarHelper.ViewId != viewId )
					return false;

				return true;
			}
			catch
			{
				throw;
			}
		}

		private static bool SwitchToGroupingList( ICommandContextExcel commandContext, int groupingListId, out bool refreshNeeded )
		{
			try
			{
				// As with the view, success requires GroupingListId to match the requested id
				// after the combo box is populated.
				refreshNeeded = ExcelCommandBarHelper.PopulateGroupingListComboBox( commandContext, groupingListId );

				if ( ExcelCommandBarHelper.GroupingListId != groupingListId )
					return false;

				return true;
			}
			catch
			{
				throw;
			}
		}
	}
}
