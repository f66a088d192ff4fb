/*
 * Builds and maintains the Excel command-bar interface for engagement workpapers: an engagement
 * toolbar, an Engagement menu, extra File and Help entries, both "Cell" context bars, and a
 * View/Group toolbar holding two combo boxes. CreateMenusAndToolbars builds everything once per
 * assembly version, guarded by a hidden marker button. RefreshMenusAndToolbars is then called to
 * enable, show and press each control according to the active workpaper, its binder, the license
 * and the import state. Controls are looked up again by the same captions used at creation, so
 * creation and refresh must agree on every caption. The chosen column view and grouping list are
 * kept in the static ViewId and GroupingListId and in workbook properties written through
 * InteropCDPHelper, which the refresh-check methods at the end compare against the trial balance.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Office_Excel = Microsoft.Office.Interop.Excel;
using Localizer=Galdalin.TrialBalance.Infrastructure.Localizer;
using MenuItem = Galdalin.TrialBalance.Infrastructure.Localizer.MenuItem;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
	/// <summary>
	/// The class holds process-wide static state: ViewId and GroupingListId are shared by every
	/// caller, so the last populate or save call wins, whichever workbook made it.
	/// </summary>
	public static class ExcelCommandBarHelper
	{
		public static bool BeforePrintFromPreview;

		// variable to save user's selected column view before doing a view refresh
		public static int ViewId;

		// variable to save user's selected grouping list before doing a view refresh
		public static int GroupingListId;

		/// <summary>
		/// One constant serves as the view combo's caption at creation and as its lookup key in
		/// GetViewComboBox and RefreshMenusAndToolbars, so all three stay matched.
		/// </summary>
		public const string ColumnViewText = "View";
		/// <summary>
		/// Used as the tooltip of both the "View:" label box and the view combo box.
		/// </summary>
		public const string ColumnViewTip = "Column View";
		/// <summary>
		/// Caption of the grouping combo box, used both when it is created and when it is looked up
		/// or enabled.
		/// </summary>
		public const string GroupingListText = "Group";
		public const string GroupingListTip = "Grouping List";

		/// <summary>
		/// Two built-in context bars share this name, so GetCellCommandBar and GetCellCommandBar2
		/// both search by it.
		/// </summary>
		private const string CellCaption = "Cell";

		// gets the worksheet menu bar
		public static CommandBar GetWorksheetMenuBar(Office_Excel._Application application)
		{
			// The catch only rethrows with a bare throw, which keeps the original stack trace;
			// callers get any exception unchanged. The same pattern repeats in the methods below.
			try
			{
				return ExcelApplication.GetCommandBarSafely(application, "Worksheet Menu Bar");
			}
			catch (Exception)
			{
				throw;
			}
		}

		// gets the File menu
		private static CommandBarPopup GetFilePopup(Office_Excel._Application application)
		{
			try
			{
				// The File popup's caption differs between French and other Excel languages, and
				// the popup is fetched by that caption. So the caption is chosen from the language
				// ID first. The 'as' cast yields null if the control found is not a popup.
				string popupName = ExcelApplication.IsFrenchLanguageID(application)
									   ? Localizer.MenuItem.FileFrench
									   : Localizer.MenuItem.File;

				return GetWorksheetMenuBar(application).GetCommandBarControlSafely(popupName) as CommandBarPopup;
			}
			catch (Exception)
			{
				throw;
			}
		}

		// gets the Edit menu
		private static CommandBarPopup GetEditPopup(Office_Excel._Application application)
		{
			try
			{
				// Same language switch as GetFilePopup, using the Edit captions; only
				// DeleteOldMenusAndToolbars uses this popup.
				string popupName = ExcelApplication.IsFrenchLanguageID(application)
									   ? Localizer.MenuItem.EditFrench
									   : Localizer.MenuItem.Edit;

				return GetWorksheetMenuBar(application).GetCommandBarControlSafely(popupName) as CommandBarPopup;
			}
			catch (Exception)
			{
				throw;
			}
		}

		// gets the help menu
		private static CommandBarPopup GetHelpPopup(Office_Excel._Application application)
		{
			try
			{
				// Same language switch as GetFilePopup, using the Help captions; the help entry is
				// added here at build time and toggled here at refresh.
				string popupName = ExcelApplication.IsFrenchLanguageID(application)
									   ? Localizer.MenuItem.HelpFrench
									   : Localizer.MenuItem.Help;

				return GetWorksheetMenuBar(application).GetCommandBarControlSafely(popupName) as CommandBarPopup;
			}
			catch (Exception)
			{
				throw;
			}
		}

		// gets the "Cell" command bar
		public static CommandBar GetCellCommandBar(Office_Excel._Application application)
		{
			try
			{
				// Returns whichever "Cell" bar the helper finds by name; GetCellCommandBar2
				// supplies the other one, so both get populated and refreshed.
				return ExcelApplication.GetCommandBarSafely(application, CellCaption);
			}
			catch (Exception)
			{
				throw;
			}
		}

		// gets the second "Cell" command bar
		public static CommandBar GetCellCommandBar2(Office_Excel._Application application)
		{
			try
			{
				// for some reason there's 2 "Cell" command bars, so we need to get the second one to show up
				return application
					.CommandBars.OfType<CommandBar>()
					.Where(cb => cb.Name == CellCaption).Skip(1).FirstOrDefault();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Reports whether the active workpaper's trial balance was imported before and whether an
		/// import is allowed now. Both results stay false unless the workpaper is a trial balance
		/// and the context returns a trial balance entity for the binder and workpaper GUIDs.
		/// </summary>
		public static void GetEngagementImportStatus(ICommandContextExcel commandContext, out bool hasImported, out bool canImport)
		{
			IImportEngagementBLOfficeFactory officeFactory;
			ICheckSourceTrialBalancesForChanges diffChecker;
			ImportEngagementTrialBalanceBalancesDocumentProperties properties;
			ITrialBalanceEntity tb;
			TrialBalanceGuid tbGuid;

			try
			{
				// C# requires both out values to be assigned on every path, so they are set to
				// false first; that is also the result for any non-trial-balance workpaper.
				hasImported = false;
				canImport = false;

				if (commandContext.Workpaper.IsTrialBalance)
				{
					// The using block disposes the context it got from Context.Instance once both
					// checks have run, so the entities read inside must not be kept beyond it.
					using (IContext context = Context.Instance)
					{
						// The BL factory is built on the context's EntityQueryFactory, and the
						// office factory wraps it. The diff checker and the document-property
						// reader below therefore come from the same factory chain.
						ImportEngagementBLFactory blFactory = new ImportEngagementBLFactory(context.EntityQueryFactory);
						officeFactory = new ImportEngagementBLOfficeFactory(blFactory);

						diffChecker = blFactory.GetDiffChecker();

						// Properties are read from the active workbook, keyed by binder and
						// workpaper GUID; HasPreviouslyImported judges past imports against them.
						properties = officeFactory.GetCustomDocumentProperties().GetProperties(commandContext.ExcelApp.ActiveWorkbook, commandContext.BinderGuid, commandContext.WorkpaperGuid);

						// A null result here leaves both out values false, which disables Check
						// Source TB and Import TB in the menus.
						tb = context.GetTrialBalance(commandContext.BinderGuid, commandContext.WorkpaperGuid);

						if (tb != null)
						{
							tbGuid = tb.TrialBalanceGuid;
							hasImported = diffChecker.HasPreviouslyImported(commandContext.BinderGuid, tbGuid, properties);

							// CanImport takes only the binder and trial balance GUID, not the
							// workbook properties read above.
							canImport = diffChecker.CanImport(commandContext.BinderGuid, tbGuid);
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		// resets the menu and toolbars that vary based on whether an engagement is open or not
		public static void RefreshMenusAndToolbars(this ICommandContextExcel commandContext)
		{
			// Every bar and popup whose controls are toggled below is gathered up front. The
			// Engagement popup is fetched from the worksheet menu bar by its fixed caption; File
			// and Help go through the language-aware getters.
			CommandBar engagementToolBar = ExcelApplication.GetCommandBarSafely(commandContext.ExcelApp, MenuItem.EngagementToolsCommandBar);
			CommandBar cellCommandBar = GetCellCommandBar(commandContext.ExcelApp);
			CommandBar cellCommandBar2 = GetCellCommandBar2(commandContext.ExcelApp);
			CommandBar worksheetMenuBar = GetWorksheetMenuBar(commandContext.ExcelApp);
			CommandBarPopup engagementPopup = worksheetMenuBar.GetCommandBarControlSafely(MenuItem.Engagement) as CommandBarPopup;
			CommandBarPopup filePopup = GetFilePopup(commandContext.ExcelApp);
			CommandBarPopup helpPopup = GetHelpPopup(commandContext.ExcelApp);

			// The license check runs once per refresh and is ANDed into most feature items below.
			// Items without it (Refresh, Name, Date, references, notes, tickmarks, QuickLink,
			// Quick View) stay usable without a license.
			bool hasLicense = LicenseEntityQueries.HasTBLicense();
            // Each flag builds on the one before it, so one early false turns off a whole chain:
            // isWorkpaper, then hasEngagement (not in trash or conflict), isEditable (binder not
            // finalized), workpaperIsEditable (not read-only), WpIsEditableAndIsNotTb,
            // hasUnpublishedPerm, and hasUnfrozenPerm.
            var isWorkpaper = commandContext.IsWorkpaper;
			// Example: take an ordinary workpaper in an unfinalized binder that is not read-only,
			// published or frozen, and is not a trial balance. It gives hasUnfrozenPerm true.
			// Freezing it makes hasUnfrozenPerm false while hasUnpublishedPerm stays true. Name,
			// Date and the link-insert items then grey out, but the freeze rights are still
			// checked.
			var hasEngagement = isWorkpaper && !commandContext.Workpaper.IsInTrashOrConflict;
			bool isEditable = hasEngagement && !commandContext.Binder.IsFinalized;
			bool workpaperIsEditable = isEditable && !commandContext.Workpaper.IsReadOnly;
			bool isNotFrozen = hasEngagement && !commandContext.Workpaper.IsFrozen;
			bool hasTb = hasEngagement && commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
			// hasFundTb and hasWriteUpTb query the binder directly and are not gated by
			// hasEngagement, so they depend only on the binder's contents.
			bool hasFundTb = commandContext.Binder.HasFundTrialBalanceNotInTrashOrConflict();
			bool hasWriteUpTb = commandContext.Binder.HasWriteUpTrialBalanceNotInTrashOrConflict();
			bool hasTbAndIsNotFinalized = hasTb && !commandContext.Binder.IsFinalized;
			// wpIsTb means the active workpaper itself is a trial balance; hasTb only needs some
			// usable trial balance in the binder.
			bool wpIsTb = hasEngagement && commandContext.Workpaper.IsTrialBalance;
			bool wpIsTbAndIsNotFinalized = wpIsTb && !commandContext.Binder.IsFinalized;
			// hasPerm gates TB edit mode: the workpaper must be an unfinalized, writable trial
			// balance.
			bool hasPerm = wpIsTbAndIsNotFinalized && !commandContext.Workpaper.IsReadOnly && !commandContext.Workpaper.IsInTrashOrConflict;
			bool WpIsEditableAndIsNotTb = workpaperIsEditable && !commandContext.Workpaper.IsTrialBalance;
			bool hasUnpublishedPerm = WpIsEditableAndIsNotTb && !commandContext.Workpaper.IsPublished;
			bool hasUnfrozenPerm = hasUnpublishedPerm && !commandContext.Workpaper.IsFrozen;
			// Decided from the file extension of the workpaper's path; the two "add journal entry
			// with links" items below require an Open XML workbook.
			bool wpIsExcelOpenXml = FileExtensionHelper.IsExcelOpenXml(commandContext.WorkpaperFullPath);

			//Common Part
			ExcelApplication.EnableCommandBarSafely(commandContext.ExcelApp, MenuItem.EngagementToolsCommandBar, isWorkpaper);
			ExcelApplication.ShowCommandBarSafely(commandContext.ExcelApp, MenuItem.EngagementToolsCommandBar, isWorkpaper);
			worksheetMenuBar.EnableCommandBarControlSafely(MenuItem.Engagement, hasEngagement);
			worksheetMenuBar.ShowCommandBarControlSafely(MenuItem.Engagement, isWorkpaper);
			//FensatiaHelp
			helpPopup.EnableCommandBarControlSafely(MenuItem.FensatiaHelp, isWorkpaper);
			// The help entry is both shown and enabled only for workpapers, so it disappears
			// entirely for other workbooks.
			helpPopup.ShowCommandBarControlSafely(MenuItem.FensatiaHelp, isWorkpaper);
			//Save to binder
			filePopup.EnableCommandBarControlSafely(MenuItem.SaveToEngagementBinder, !isWorkpaper);
			// Save-to-binder and the copy entry after it are shown and enabled only when the
			// workbook is not a workpaper. Spell check just below follows the opposite rule.
			filePopup.ShowCommandBarControlSafely(MenuItem.SaveToEngagementBinder, !isWorkpaper);
			//copy QB
			filePopup.EnableCommandBarControlSafely(MenuItem.CopyQuickBooksToClipBoard, !isWorkpaper);
			filePopup.ShowCommandBarControlSafely(MenuItem.CopyQuickBooksToClipBoard, !isWorkpaper);
			filePopup.EnableCommandBarControlSafely(MenuItem.SpellCheck, isWorkpaper);
			filePopup.ShowCommandBarControlSafely(MenuItem.SpellCheck, isWorkpaper);

			// Refresh exists only on the Engagement menu and the toolbar; it is disabled for
			// frozen workpapers and for workpapers without an engagement.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.Refresh, isNotFrozen);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.Refresh, isNotFrozen);

			// Name functions
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.Name, hasUnfrozenPerm);
			// Each bar owns its own copy of the control, so the toolbar, both Cell bars and the
			// Engagement menu are toggled one by one with the same flag.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.Name, hasUnfrozenPerm);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.Name, hasUnfrozenPerm);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.Name, hasUnfrozenPerm);

			// Date functions
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.Date, hasUnfrozenPerm);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.Date, hasUnfrozenPerm);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.Date, hasUnfrozenPerm);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.Date, hasUnfrozenPerm);

			//Insert TB link
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.InsertTbLink, hasUnfrozenPerm && hasLicense);
			// Insert TB Link needs an editable, unpublished, unfrozen non-trial-balance workpaper
			// plus a license.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.InsertTbLink, hasUnfrozenPerm && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.InsertTbLink, hasUnfrozenPerm && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.InsertTbLink, hasUnfrozenPerm && hasLicense);
			// File entries are enabled by permission but shown for any workpaper, so a workpaper
			// without rights sees them greyed instead of missing. The same pattern repeats for the
			// other File link items.
			filePopup.ShowCommandBarControlSafely(MenuItem.InsertTbLink, isWorkpaper);
			//Copy TB Link
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.CopyTbLink, wpIsTbAndIsNotFinalized && hasLicense);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.CopyTbLink, wpIsTbAndIsNotFinalized && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.CopyTbLink, wpIsTbAndIsNotFinalized && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.CopyTbLink, wpIsTbAndIsNotFinalized && hasLicense);
			filePopup.ShowCommandBarControlSafely(MenuItem.CopyTbLink, isWorkpaper);
			//Paste TB link
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.PasteTbLink, hasUnfrozenPerm && hasLicense);
			// Paste TB Link uses the same gate as Insert, since both write a link into a
			// non-trial-balance workpaper.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.PasteTbLink, hasUnfrozenPerm && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.PasteTbLink, hasUnfrozenPerm && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.PasteTbLink, hasUnfrozenPerm && hasLicense);
			filePopup.ShowCommandBarControlSafely(MenuItem.PasteTbLink, isWorkpaper);
			//Replace TB link Name
			engagementPopup.EnableCommandBarControlSafely(MenuItem.ReplaceTbLinkName, hasUnfrozenPerm && hasLicense);

			//Drill Down to TB
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.DrillDownTbLink, hasTb && hasLicense);
			// Drill-down needs only a usable trial balance in the binder and a license, so it
			// still works from finalized binders and read-only workpapers.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.DrillDownTbLink, hasTb && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.DrillDownTbLink, hasTb && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.DrillDownTbLink, hasTb && hasLicense);
			filePopup.ShowCommandBarControlSafely(MenuItem.DrillDownTbLink, isWorkpaper);

			// Freezing needs an editable, unpublished non-trial-balance workpaper plus the user's
			// freeze right for the binder. The binder GUID is converted through EntityGuid and
			// string into the Infrastructure BinderGuid type the query takes. Because &&
			// short-circuits, the rights query runs only when hasUnpublishedPerm is true.
			bool wpCanBeFrozen = hasUnpublishedPerm
									 && BinderEntityQueries.GetUserFreezeRight((Galdalin.TrialBalance.Infrastructure.BinderGuid)(string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)commandContext.BinderGuid);

			engagementToolBar.EnableCommandBarControlSafely(MenuItem.FreezeWorkpaper, wpCanBeFrozen);
			// Freeze and Unfreeze always show opposite pressed states. A frozen workpaper shows
			// Freeze down and Unfreeze up; an unfrozen one shows the reverse. Whether each button
			// is enabled comes from its own right.
			engagementToolBar.SetCommandBarButtonStateSafely(MenuItem.FreezeWorkpaper, commandContext.Workpaper.IsFrozen ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.FreezeWorkpaper, wpCanBeFrozen);
			engagementPopup.SetCommandBarButtonStateSafely(MenuItem.FreezeWorkpaper, commandContext.Workpaper.IsFrozen ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);

			// The unfreeze right is queried separately, so a user may hold one right without the
			// other and see only one of the two buttons enabled.
			bool wpCanBeUnFrozen = hasUnpublishedPerm
									   && BinderEntityQueries.GetUserUnFreezeRight((Galdalin.TrialBalance.Infrastructure.BinderGuid)(string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)commandContext.BinderGuid);

			engagementToolBar.EnableCommandBarControlSafely(MenuItem.UnFreezeWorkpaper, wpCanBeUnFrozen);
			engagementToolBar.SetCommandBarButtonStateSafely(MenuItem.UnFreezeWorkpaper, commandContext.Workpaper.IsFrozen ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.UnFreezeWorkpaper, wpCanBeUnFrozen);
			engagementPopup.SetCommandBarButtonStateSafely(MenuItem.UnFreezeWorkpaper, commandContext.Workpaper.IsFrozen ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown);

			//WP Reference
			CommandBarPopup referencePopup = engagementPopup.GetCommandBarControlSafely(MenuItem.WorkpaperReference) as CommandBarPopup;
			engagementPopup.EnableCommandBarControlSafely(MenuItem.WorkpaperReference, isWorkpaper);
			// Open reference uses hasEngagement on the toolbar but isWorkpaper on the menus, so a
			// workpaper in trash or conflict can still open references from the menus.
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.OpenWorkpaperReference, hasEngagement);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.OpenWorkpaperReference, isWorkpaper);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.OpenWorkpaperReference, isWorkpaper);
			referencePopup.EnableCommandBarControlSafely(MenuItem.OpenWorkpaperReference, isWorkpaper);
			// Insert reference only needs an editable workpaper, so unlike the TB link items it is
			// also available on trial balance workpapers.
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.InsertWorkpaperReference, workpaperIsEditable);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.InsertWorkpaperReference, workpaperIsEditable);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.InsertWorkpaperReference, workpaperIsEditable);
			referencePopup.EnableCommandBarControlSafely(MenuItem.InsertWorkpaperReference, workpaperIsEditable);

			CommandBarPopup reportsPopup = engagementPopup.GetCommandBarControlSafely(MenuItem.CreateReport) as CommandBarPopup;

			// TB and journal-entry reports need an unfinalized trial balance in the binder plus a
			// license; the workpaper itself can be of any type.
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.CreateTbReport, hasTbAndIsNotFinalized && hasLicense);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.CreateReport, hasTbAndIsNotFinalized && hasLicense);
			reportsPopup.EnableCommandBarControlSafely(MenuItem.CreateJournalEntryReport, hasTbAndIsNotFinalized && hasLicense);

			CommandBarPopup writeupPopup = engagementPopup.GetCommandBarControlSafely(MenuItem.CreateWriteupReport) as CommandBarPopup;

			// The writeup popup and its detail report also need a writeup trial balance. GL
			// current and GL YTD instead need the workpaper type LeadSheetIb, and they check
			// neither the license nor hasWriteUpTb.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.CreateWriteupReport, hasTbAndIsNotFinalized && hasWriteUpTb && hasLicense);
			writeupPopup.EnableCommandBarControlSafely(MenuItem.WriteupDetailReport, hasTbAndIsNotFinalized && hasWriteUpTb && hasLicense);
			writeupPopup.EnableCommandBarControlSafely(MenuItem.GlCurrentReport, hasTbAndIsNotFinalized && commandContext.Workpaper.WorkpaperType == WorkpaperType.LeadSheetIb);
			writeupPopup.EnableCommandBarControlSafely(MenuItem.GlYtdReport, hasTbAndIsNotFinalized && commandContext.Workpaper.WorkpaperType == WorkpaperType.LeadSheetIb);
			// Properties applies only to trial balance workpapers and to types WorkpaperTypeHelper
			// classes as reports.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.Properties, hasEngagement && (commandContext.Workpaper.IsTrialBalance || WorkpaperTypeHelper.IsReport(commandContext.Workpaper.WorkpaperType)));

			// The integers 23, 24 and 25 are the values passed as strings to
			// AddCommandBarButtonByIdSafely in CreateEngagementToolBar. They are enabled only for
			// editable non-trial-balance workpapers with a license.
			engagementToolBar.EnableCommandBarControlSafely(25, WpIsEditableAndIsNotTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(23, WpIsEditableAndIsNotTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(24, WpIsEditableAndIsNotTb && hasLicense);

			CommandBarPopup jePopup = engagementPopup.GetCommandBarControlSafely(MenuItem.JournalEntry) as CommandBarPopup;

			// Viewing the journal entry summary needs only a trial balance and a license, so it
			// stays available in finalized binders; adding entries below also needs an unfinalized
			// binder.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.JournalEntry, hasTb && hasLicense);
			jePopup.EnableCommandBarControlSafely(MenuItem.JournalEntrySummary, hasTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.JournalEntrySummary, hasTb && hasLicense);

			jePopup.EnableCommandBarControlSafely(MenuItem.AddJournalEntry, hasTbAndIsNotFinalized && hasLicense);
			// Adding a journal entry with links needs three things: a non-trial-balance workpaper
			// whose path has an Open XML extension, a binder with an unfinalized trial balance,
			// and a license. A workpaper failing only the extension test keeps both link-adding
			// items disabled even with full rights.
			jePopup.EnableCommandBarControlSafely(MenuItem.AddJeWithLinks, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.AddJeWithLinks, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.AddJeWithLinks, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);

			jePopup.EnableCommandBarControlSafely(MenuItem.AddLinksToExistingJe, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.AddLinksToExistingJe, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.AddLinksToExistingJe, !wpIsTb && hasTbAndIsNotFinalized && hasLicense && wpIsExcelOpenXml);

			// Refreshing all JE links drops the workpaper-type and file-format conditions, so it
			// is also enabled on trial balance workpapers.
			jePopup.EnableCommandBarControlSafely(MenuItem.RefreshAllJeLinks, hasTbAndIsNotFinalized && hasLicense);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.RefreshAllJeLinks, hasTbAndIsNotFinalized && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.RefreshAllJeLinks, hasTbAndIsNotFinalized && hasLicense);

			// The writeup journal entry is allowed in finalized binders, because it uses hasTb
			// rather than hasTbAndIsNotFinalized.
			jePopup.EnableCommandBarControlSafely(MenuItem.WriteupJournalEntry, hasTb && hasWriteUpTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.WriteupJournalEntry, hasTb && hasWriteUpTb && hasLicense);

			engagementPopup.EnableCommandBarControlSafely(MenuItem.ChartOfAccounts, hasTb && hasLicense);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.TbColumnSetup, hasTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.TbColumnSetup, hasTb && hasLicense);

			engagementPopup.EnableCommandBarControlSafely(MenuItem.AccountGroupings, hasTb && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.AccountGroupings, hasTb && hasLicense);

			engagementPopup.EnableCommandBarControlSafely(MenuItem.Classifications, hasTb && hasLicense);
			// Consolidation needs a consolidated trial balance in the binder. The menu checks
			// isWorkpaper and the toolbar checks hasEngagement, so the two can differ for a
			// workpaper in trash or conflict.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.ConsolidateTb, isWorkpaper && commandContext.Binder.HasConsolidatedTrialBalanceNotInTrashOrConflict() && hasLicense);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.ConsolidateTb, hasEngagement && commandContext.Binder.HasConsolidatedTrialBalanceNotInTrashOrConflict() && hasLicense);

			// Paste TB import needs an unfinalized trial balance in the binder and a license, on
			// all four bars that carry it.
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.PasteTbImport, hasTbAndIsNotFinalized && hasLicense);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.PasteTbImport, hasTbAndIsNotFinalized && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.PasteTbImport, hasTbAndIsNotFinalized && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.PasteTbImport, hasTbAndIsNotFinalized && hasLicense);
			filePopup.ShowCommandBarControlSafely(MenuItem.PasteTbImport, isWorkpaper);

			engagementPopup.EnableCommandBarControlSafely(MenuItem.ImportConversionWizard, hasTbAndIsNotFinalized && hasLicense);
			// Importing the external data is limited to non-trial-balance workpapers, on top of
			// the usual unfinalized-trial-balance and license conditions.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.ImportExcelQuickBooksData, hasTbAndIsNotFinalized && !wpIsTb && hasLicense);

			bool canImportTb;
			bool hasTbEverBeenImported;
			// This call opens a context and reads workbook properties on every refresh. Check
			// Source TB then needs a past import, and Import TB needs CanImport; both are false
			// for non-trial-balance workpapers.
			GetEngagementImportStatus(commandContext, out hasTbEverBeenImported, out canImportTb);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.CheckSourceTb, isWorkpaper && hasLicense && hasTbEverBeenImported);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.CheckSourceTb, isWorkpaper && hasLicense && hasTbEverBeenImported);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.ImportTb, isWorkpaper && hasLicense && canImportTb);

			// Fund paste import on the Cell bars also needs isEditable. On the File popup it needs
			// only a fund trial balance and a license, so the two can disagree in finalized
			// binders.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.PasteTbImportFund, isEditable && hasFundTb && hasLicense);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.PasteTbImportFund, isEditable && hasFundTb && hasLicense);
			filePopup.EnableCommandBarControlSafely(MenuItem.PasteTbImportFund, hasFundTb && hasLicense);
			filePopup.ShowCommandBarControlSafely(MenuItem.PasteTbImportFund, isWorkpaper);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.FundsSetup, hasFundTb && hasLicense);

			//select funds
			bool enableControls = hasEngagement && hasFundTb &&
				(commandContext.Workbook.ActiveSheet.Name == "Fund Group Summary" ||
				commandContext.Workbook.ActiveSheet.Name == "Fund Sub-Group Summary");
			// Select Funds is found by the literal caption used in CreateEngagementMenu. It is
			// enabled only on the sheets named "Fund Group Summary" or "Fund Sub-Group Summary",
			// and only when the binder has a fund trial balance.
			engagementPopup.EnableCommandBarControlSafely("&Select Funds", enableControls);

			// Quick View needs a trial balance in the binder but no license.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.QuickView, hasTb);

			//QuickLink Jump to Tax by group
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.QuickLinkJumpToTaxByGroup, wpIsTb);
			// The QuickLink jump is enabled only when the active workpaper itself is a trial
			// balance, on all four bars.
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.QuickLinkJumpToTaxByGroup, wpIsTb);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.QuickLinkJumpToTaxByGroup, wpIsTb);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.QuickLinkJumpToTaxByGroup, wpIsTb);

			//quicklink activate updates
			engagementPopup.EnableCommandBarControlSafely(MenuItem.QuickLinkActivateUpdates, hasTb);

			//create note
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.CreateWorkpaperNote, isEditable);
			// Creating a note needs only an unfinalized binder; read-only or frozen workpapers
			// still allow it.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.CreateWorkpaperNote, isEditable);

			// Edit mode applies only on the sheet named "Account Detail". Through
			// short-circuiting, the workbook's bTBEditMode flag is read only when the sheet test
			// and hasPerm both pass. The result sets the pressed state on the toolbar and the
			// Engagement menu.
			bool isOnTbModifiedWorksheet = commandContext.Workbook.ActiveSheet.Name == "Account Detail";
			bool changeMade = isOnTbModifiedWorksheet && hasPerm &&
				InteropCDPHelper.GetWorkbookCdpAsBool(commandContext.ExcelApp.ActiveWorkbook, "bTBEditMode");
			engagementToolBar.SetCommandBarButtonStateSafely(MenuItem.TbEditMode, changeMade ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.TbEditMode, hasPerm && isOnTbModifiedWorksheet);
			engagementPopup.SetCommandBarButtonStateSafely(MenuItem.TbEditMode, changeMade ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp);
			engagementPopup.EnableCommandBarControlSafely(MenuItem.TbEditMode, hasPerm && isOnTbModifiedWorksheet);

			//tickmarks
			CommandBarPopup tickmarkPopup = engagementPopup.GetCommandBarControlSafely(MenuItem.Tickmark) as CommandBarPopup;
			// Tickmarks are offered only for editable non-trial-balance workpapers; the tickmark
			// definition item below only needs an engagement.
			engagementPopup.EnableCommandBarControlSafely(MenuItem.Tickmark, isEditable && !commandContext.Workpaper.IsTrialBalance);

			// The tickmark toolbar is first rebuilt from its current on or off state, then shown
			// or hidden with the same condition used for the tickmark items.
			ExcelTickmarkToolbar.SetTickmarkToolbar(commandContext, ExcelTickmarkToolbar.IsTickmarkOn());
			ExcelApplication.ShowCommandBarSafely(commandContext.ExcelApp, MenuItem.TickmarkToolbarName, isEditable && !commandContext.Workpaper.IsTrialBalance);
			engagementToolBar.EnableCommandBarControlSafely(MenuItem.TickmarkToolbar, isEditable && !commandContext.Workpaper.IsTrialBalance);
			cellCommandBar.EnableCommandBarControlSafely(MenuItem.TickmarkToolbar, isEditable && !commandContext.Workpaper.IsTrialBalance);
			cellCommandBar2.EnableCommandBarControlSafely(MenuItem.TickmarkToolbar, isEditable && !commandContext.Workpaper.IsTrialBalance);
			tickmarkPopup.EnableCommandBarControlSafely(MenuItem.TickmarkDefinition, hasEngagement);

            var viewAndGroupingCommandBar = ExcelApplication.GetCommandBarSafely(commandContext.ExcelApp, MenuItem.ViewAndGroupingCommandBar);
			// The View/Group bar is shown for any non-conflicted trial balance workpaper. Enabling
			// it uses wpIsTb, which also requires the workpaper not to be in trash.
			ExcelApplication.ShowCommandBarSafely(commandContext.ExcelApp, MenuItem.ViewAndGroupingCommandBar, commandContext.Workpaper.IsTrialBalance && !commandContext.Workpaper.IsConflict);
			ExcelApplication.EnableCommandBarSafely(commandContext.ExcelApp, MenuItem.ViewAndGroupingCommandBar, wpIsTb);
			viewAndGroupingCommandBar.EnableCommandBarControlSafely(ColumnViewText, commandContext.Workpaper.IsTrialBalance && !commandContext.Workpaper.IsConflict);
			viewAndGroupingCommandBar.EnableCommandBarControlSafely(GroupingListText, commandContext.Workpaper.IsTrialBalance && !commandContext.Workpaper.IsConflict);

			// Both combo boxes are reloaded with the ids saved in the workbook so the user's
			// choice survives the refresh. Both populate calls return early for non-trial-balance
			// or conflicted workpapers.
			PopulateViewComboBox(commandContext, GetSavedViewId(commandContext.Workbook));
			PopulateGroupingListComboBox(commandContext, GetSavedGroupingListId(commandContext.Workbook));
		}


		/* ********************************************************************************** */
		/* Toolbar & MENU Creaton Source code is start here                                   */
		/* ********************************************************************************** */
		public static void CreateMenusAndToolbars(Office_Excel._Application excelApp)
		{
			// The marker name is the engagement toolbar caption followed by this assembly's
			// version. When the assembly version changes, the name no longer matches and the whole
			// interface is rebuilt.
			string toolbarName = MenuItem.EngagementToolsCommandBar + typeof(ExcelCommandBarHelper).Assembly.GetName().Version;

			// If the engagement toolbar already holds the marker button, this assembly version
			// built the interface earlier and nothing is redone.
			if (ExcelApplication.GetCommandBarSafely(excelApp, MenuItem.EngagementToolsCommandBar).GetCommandBarControlSafely(toolbarName) != null)
			{
				return;
			}

            // Screen updating is off while bars are deleted and rebuilt. Disposing the scope
            // restores the original setting, including when an exception leaves the block.
            using (new ScopeExcelScreenUpdating(excelApp, false, CommonLibrary.ScopeStateRestoreBehavior.Original))
            {
                // Bars and items from earlier layouts are removed first, so the adds below do not
                // sit beside leftover copies.
                DeleteOldMenusAndToolbars(excelApp);

                // The new toolbar is kept because the marker button is added to it at the end.
                CommandBar engagementToolBar = CreateEngagementToolBar(excelApp);
                CreateViewAndGroupingToolBar(excelApp);
                CreateEngagementMenu(excelApp);
                GetHelpPopup(excelApp).AddCommandBarButtonSafely(MenuItem.FensatiaHelp, "fensaTia_Help", string.Empty, string.Empty, MsoButtonStyle.msoButtonCaption,  null, null, false);
                // Both Cell bars are reset and filled with the same items; RefreshMenusAndToolbars
                // later toggles them with the same flags.
                PopulateCellCommandBar(GetCellCommandBar(excelApp));
                PopulateCellCommandBar(GetCellCommandBar2(excelApp));
                // Adds a sheet-rename entry to the "Ply" bar, Excel's sheet-tab context menu; the
                // refresh code never toggles it.
                ExcelApplication.GetCommandBarSafely(excelApp, "Ply").AddCommandBarButtonSafely(MenuItem.ChangeSheetName, "ChangeReportSheetName", "", "", MsoButtonStyle.msoButtonCaption, null, null, false);
                CreateNonEngagementInterface(excelApp);
                CreateFilePopup(excelApp);

                // The marker is added last. If any earlier step throws, no marker exists and the
                // next call rebuilds from the start.
                CommandBarButton commandBarButton = engagementToolBar.AddCommandBarButtonSafely(toolbarName, "", "", "", MsoButtonStyle.msoButtonCaption, null, null, false);
                commandBarButton.Enabled = false;
                commandBarButton.Visible = false;
            }
		}

		/// <summary>
		/// Puts the TB link, import and spell-check items on the File popup with icon and caption.
		/// Each call passes an image file and an action name. Refresh later shows them only for
		/// workpapers.
		/// </summary>
		private static void CreateFilePopup(Office_Excel._Application excelApp)
		{
			CommandBarPopup filePopup = GetFilePopup(excelApp);

			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.CopyTbLink, MsoButtonStyle.msoButtonIconAndCaption, "TBCopy_magenta.bmp", "Copy_TB_Link");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.PasteTbLink, MsoButtonStyle.msoButtonIconAndCaption, "TBPaste_magenta.bmp", "Get_Paste_Tb_Link");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.InsertTbLink, MsoButtonStyle.msoButtonIconAndCaption, "inslink_magenta.bmp", "TB_Link_Function");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.DrillDownTbLink, MsoButtonStyle.msoButtonIconAndCaption, "drilllink_magenta.bmp", "TBLinkDrillDown");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.PasteTbImport, MsoButtonStyle.msoButtonIconAndCaption, "importtb_magenta.bmp", "Paste_Import_Setup");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.PasteTbImportFund, MsoButtonStyle.msoButtonIconAndCaption, "paste_funds_import_enabled.bmp", "Paste_Fund_Import");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.SpellCheck, MsoButtonStyle.msoButtonIconAndCaption, "SpellCheck_magenta.bmp", "SpellCheck_OnClick");
		}

		/// <summary>
		/// Removes controls and bars left by earlier layouts under their fixed captions, so
		/// building over an older setup does not leave duplicates.
		/// </summary>
		private static void DeleteOldMenusAndToolbars(Office_Excel._Application excelApp)
		{
			GetHelpPopup(excelApp).DeleteCommandBarControlSafely("fensaTiaENGAGEMENT Help");
			// The old entry sits in the legacy MenuBars collection for worksheets, not in
			// CommandBars, so it is deleted through that collection.
			excelApp.MenuBars[XlSheetType.xlWorksheet].DeleteMenuSafely("eP&ace");
			// The Edit menu entries are removed only when the "fensaTia Tools" bar still exists,
			// since those entries were placed together with that bar.
			if (ExcelApplication.GetCommandBarSafely(excelApp, "fensaTia Tools") != null)
			{
				CommandBarPopup editPopup = GetEditPopup(excelApp);
				editPopup.DeleteCommandBarControlSafely(MenuItem.CopyTbLink);
				editPopup.DeleteCommandBarControlSafely(MenuItem.PasteTbLink);
				editPopup.DeleteCommandBarControlSafely(MenuItem.InsertTbLink);
				editPopup.DeleteCommandBarControlSafely(MenuItem.DrillDownTbLink);
				editPopup.DeleteCommandBarControlSafely(MenuItem.PasteTbImport);
				ExcelApplication.DeleteCommandBarSafely(excelApp, "fensaTia Tools");
			}
			ExcelApplication.DeleteCommandBarSafely(excelApp, "fensaTia! TB View & Grouping");
			ExcelApplication.DeleteCommandBarSafely(excelApp, "Galdalin Engagement Tools");
			ExcelApplication.DeleteCommandBarSafely(excelApp, "SyvaLor fx Workpaper Manager Tools");
		}

		private static CommandBar CreateEngagementToolBar(Office_Excel._Application excelApp)
		{
			// Deleting first makes the add below produce a fresh, empty bar even when
			// CreateMenusAndToolbars rebuilds over a previous build.
			ExcelApplication.DeleteCommandBarSafely(excelApp, MenuItem.EngagementToolsCommandBar);

			CommandBar result = ExcelApplication.AddCommandBarSafely(excelApp, MenuItem.EngagementToolsCommandBar);
			// Docked at the top and made visible at creation. Later visibility is driven by
			// RefreshMenusAndToolbars.
			result.Position = MsoBarPosition.msoBarTop;
			result.Visible = true;

			// The Name and Date popups are filled by the shared helpers, so they match the copies
			// in the Engagement menu and the Cell bars.
			PopulateNamePopup(result.AddCommandBarPopupSafely(MenuItem.Name, string.Empty, string.Empty, Localizer.Tooltip.NameFunctions));
			PopulateDatePopup(result.AddCommandBarPopupSafely(MenuItem.Date, string.Empty, string.Empty, Localizer.Tooltip.DateFunctions));
			CommandBarHelper.AddCommandBarControl(result, MenuItem.Refresh, MsoButtonStyle.msoButtonIcon, "Refresh_magenta.bmp", "Refresh_OnClick", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(result, MenuItem.CopyTbLink, MsoButtonStyle.msoButtonIcon, "TBCopy_magenta.bmp", "Copy_TB_Link");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.PasteTbLink, MsoButtonStyle.msoButtonIcon, "TBPaste_magenta.bmp", "Get_Paste_Tb_Link");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.InsertTbLink, MsoButtonStyle.msoButtonIcon, "inslink_magenta.bmp", "TB_Link_Function");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.DrillDownTbLink, MsoButtonStyle.msoButtonIcon, "drilllink_magenta.bmp", "TBLinkDrillDown");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.CreateTbReport, MsoButtonStyle.msoButtonIcon, "Report_magenta.bmp", "Create_TBReport", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(result, MenuItem.JournalEntrySummary, MsoButtonStyle.msoButtonIcon, "JE_magenta.bmp", "JE_Summary");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.AccountGroupings, MsoButtonStyle.msoButtonIcon, "Grouping_magenta.bmp", "COA_Grouping");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.TbColumnSetup, MsoButtonStyle.msoButtonIcon, "Column_magenta.bmp", "TB_Col_Setup");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.PasteTbImport, MsoButtonStyle.msoButtonIcon, "Importtb_magenta.bmp", "Paste_Import_Setup");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.TbEditMode, MsoButtonStyle.msoButtonIcon, "edit_magenta.bmp", "EditCells", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(result, MenuItem.WriteupJournalEntry, MsoButtonStyle.msoButtonIcon, "wu_magenta.bmp", "WU_JE");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.ConsolidateTb, MsoButtonStyle.msoButtonIcon, "consol_magenta.bmp", "ImportConsolidate");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.TickmarkToolbar, MsoButtonStyle.msoButtonIcon, "tm_magenta.bmp", "ShowTickmark", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(result, MenuItem.InsertWorkpaperReference, MsoButtonStyle.msoButtonIcon, "inswp_magenta.bmp", "WPReference");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.OpenWorkpaperReference, MsoButtonStyle.msoButtonIcon, "openwp_magenta.bmp", "OpenWPRef");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.FreezeWorkpaper, MsoButtonStyle.msoButtonIcon, "freeze_magenta.bmp", "FreezeLinkOnClick");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.UnFreezeWorkpaper, MsoButtonStyle.msoButtonIcon, "unfreeze_magenta.bmp", "UnFreezeLinkOnClick");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.CreateWorkpaperNote, MsoButtonStyle.msoButtonIcon, "createnote_magenta.bmp", "CreateWPNote");
			CommandBarHelper.AddCommandBarControl(result, MenuItem.QuickLinkJumpToTaxByGroup, MsoButtonStyle.msoButtonIcon, "quik_link_magenta.bmp", "QuickLink_JumpToTaxByGroup", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(result, MenuItem.CheckSourceTb, MsoButtonStyle.msoButtonIcon, "check_tb_changes_enabled.bmp", "CheckSourceTB", string.Empty, true);

			// Adds three controls by numeric id. The strings "23", "24" and "25" are what
			// RefreshMenusAndToolbars passes as integers to enable them.
			result.AddCommandBarButtonByIdSafely(1589, "23", true);
			result.AddCommandBarButtonByIdSafely(1594, "24");
			result.AddCommandBarButtonByIdSafely(1592, "25");

			return result;
		}

		private static void CreateViewAndGroupingToolBar(Office_Excel._Application excelApp)
		{
			// Recreated from scratch, so the combo boxes start empty until PopulateViewComboBox
			// and PopulateGroupingListComboBox fill them.
			ExcelApplication.DeleteCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar);
			CommandBar commandBar = ExcelApplication.AddCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar);
			// The bar may not dock vertically (MsoBarProtection.msoBarNoVerticalDock).
			commandBar.Protection = MsoBarProtection.msoBarNoVerticalDock;
			// The "View:" and "Group:" text boxes get fixed text, width 50, and are disabled, so
			// they act only as labels in front of each combo.
			CommandBarComboBox commandBarComboBox = commandBar.AddCommandBarTextBoxSafely("View:", ColumnViewTip);
			commandBarComboBox.Text = "View:";
			commandBarComboBox.Width = 50;
			commandBarComboBox.Enabled = false;
			// The view combo's caption is ColumnViewText, the key GetViewComboBox uses to find it
			// again. Each combo gets its own action name and width 190.
			commandBar.AddCommandBarComboBoxSafely(ColumnViewText, "LeftOperationWithSetDirtyFlag1", ColumnViewTip).Width = 190;
			CommandBarComboBox commandBarComboBox2 = commandBar.AddCommandBarTextBoxSafely("Group:", GroupingListTip, true);
			commandBarComboBox2.Text = "Group:";
			commandBarComboBox2.Width = 50;
			commandBarComboBox2.Enabled = false;
			// The grouping combo mirrors the view combo, keyed by GroupingListText.
			commandBar.AddCommandBarComboBoxSafely(GroupingListText, "LeftOperationWithSetDirtyFlag2", GroupingListTip).Width = 190;
		}

		private static void CreateEngagementMenu(Office_Excel._Application excelApp)
		{
			// Any Engagement popup already on the worksheet menu bar is removed before a new one
			// is added, so rebuilding never leaves two.
			GetWorksheetMenuBar(excelApp).DeleteCommandBarControlSafely(MenuItem.Engagement);
			CommandBarPopup commandBarPopup = GetWorksheetMenuBar(excelApp).AddCommandBarPopupSafely(MenuItem.Engagement, string.Empty, string.Empty, string.Empty);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.TbColumnSetup, MsoButtonStyle.msoButtonCaption, "Column_magenta.bmp", "TB_Col_Setup");
			// This caption is a literal rather than a MenuItem entry, so RefreshMenusAndToolbars
			// must use the same literal to find it.
			CommandBarHelper.AddCommandBarControl(commandBarPopup, "&Select Funds", MsoButtonStyle.msoButtonCaption, "Select Funds_16_enabled.bmp", "FundsSelection", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.TbEditMode, MsoButtonStyle.msoButtonCaption, "edit_magenta.bmp", "EditCells", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ImportTb, MsoButtonStyle.msoButtonCaption, "", "ImportTB");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.CheckSourceTb, MsoButtonStyle.msoButtonCaption, "check_tb_changes_enabled.bmp", "CheckSourceTB");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ImportConversionWizard, MsoButtonStyle.msoButtonCaption, "", "Paste_Import_Wizard", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ImportExcelQuickBooksData, MsoButtonStyle.msoButtonCaption, "import_excel_quickbooks_data_enabled.bmp", "ImportFromQuickBook");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ConsolidateTb, MsoButtonStyle.msoButtonCaption, "consol_magenta.bmp", "ImportConsolidate", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.FundsSetup, MsoButtonStyle.msoButtonCaption, "funds_setup_enabled.bmp", "FundsSetup", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.Classifications, MsoButtonStyle.msoButtonCaption, "", "Classifications");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.AccountGroupings, MsoButtonStyle.msoButtonCaption, "grouping_magenta.bmp", "COA_Grouping");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ChartOfAccounts, MsoButtonStyle.msoButtonCaption, "", "AccountOperations");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.QuickView, MsoButtonStyle.msoButtonCaption, "", "NetIncome");
			// Submenus are created here and filled right away. RefreshMenusAndToolbars later finds
			// them by caption to toggle their children.
			CommandBarPopup commandBarPopup2 = commandBarPopup.AddCommandBarPopupSafely(MenuItem.JournalEntry, string.Empty, string.Empty, string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.JournalEntrySummary, MsoButtonStyle.msoButtonCaption, "JE_magenta.bmp", "JE_Summary");
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.AddJournalEntry, MsoButtonStyle.msoButtonCaption, "", "JE_Entry");
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.AddJeWithLinks, MsoButtonStyle.msoButtonCaption, "JELink_Add.bmp", "JE_EntryLinkAdd");
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.AddLinksToExistingJe, MsoButtonStyle.msoButtonCaption, "JELink_Edit.bmp", "JE_SummaryLinkEdit");
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.RefreshAllJeLinks, MsoButtonStyle.msoButtonCaption, "JELink_Refresh.bmp", "JE_EntryLinkRefreshAll");
			CommandBarHelper.AddCommandBarControl(commandBarPopup2, MenuItem.WriteupJournalEntry, MsoButtonStyle.msoButtonCaption, "wu_magenta.bmp", "WU_JE");
			CommandBarPopup commandBarPopup3 = commandBarPopup.AddCommandBarPopupSafely(MenuItem.CreateReport, string.Empty, string.Empty, string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup3, MenuItem.CreateTbReport, MsoButtonStyle.msoButtonCaption, "report_magenta.bmp", "Create_TBReport");
			CommandBarHelper.AddCommandBarControl(commandBarPopup3, MenuItem.CreateJournalEntryReport, MsoButtonStyle.msoButtonCaption, "journal_entry_report.bmp", "Create_JEReport");
			CommandBarPopup commandBarPopup4 = commandBarPopup.AddCommandBarPopupSafely(MenuItem.CreateWriteupReport);
			CommandBarHelper.AddCommandBarControl(commandBarPopup4, MenuItem.WriteupDetailReport, MsoButtonStyle.msoButtonCaption, "default_report.bmp", "JE_WriteUp_Report");
			CommandBarHelper.AddCommandBarControl(commandBarPopup4, MenuItem.GlCurrentReport, MsoButtonStyle.msoButtonCaption, "default_report.bmp", "GLCurrent");
			CommandBarHelper.AddCommandBarControl(commandBarPopup4, MenuItem.GlYtdReport, MsoButtonStyle.msoButtonCaption, "default_report.bmp", "GLYTD");
			// The Name and Date popups are placed in the Engagement menu too, built by the same
			// helpers as on the toolbar.
			PopulateNamePopup(commandBarPopup.AddCommandBarPopupSafely(MenuItem.Name, string.Empty, string.Empty, string.Empty, true));
			PopulateDatePopup(commandBarPopup.AddCommandBarPopupSafely(MenuItem.Date, string.Empty, string.Empty, string.Empty));
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.Refresh, MsoButtonStyle.msoButtonCaption, "Refresh_magenta.bmp", "Refresh_OnClick", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.ReplaceTbLinkName, MsoButtonStyle.msoButtonCaption, "", "Replace_Links");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.FreezeWorkpaper, MsoButtonStyle.msoButtonCaption, "freeze_magenta.bmp", "FreezeLinkOnClick");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.UnFreezeWorkpaper, MsoButtonStyle.msoButtonCaption, "unfreeze_magenta.bmp", "UnFreezeLinkOnClick", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.CreateWorkpaperNote, MsoButtonStyle.msoButtonCaption, "viewnote_magenta.bmp", "CreateWPNote");
			// The tickmark popup holds the definition item and the toolbar toggle; refresh gates
			// them with different flags.
			CommandBarPopup commandBarPopup5 = commandBarPopup.AddCommandBarPopupSafely(MenuItem.Tickmark);
			CommandBarHelper.AddCommandBarControl(commandBarPopup5, MenuItem.TickmarkDefinition, MsoButtonStyle.msoButtonCaption, "", "Tickmark");
			CommandBarHelper.AddCommandBarControl(commandBarPopup5, MenuItem.TickmarkToolbar, MsoButtonStyle.msoButtonCaption, "tm_magenta.bmp", "ShowTickmark");
			CommandBarPopup commandBarPopup6 = commandBarPopup.AddCommandBarPopupSafely(MenuItem.WorkpaperReference, string.Empty, string.Empty, string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup6, MenuItem.InsertWorkpaperReference, MsoButtonStyle.msoButtonCaption, "inswp_magenta.bmp", "WPReference");
			CommandBarHelper.AddCommandBarControl(commandBarPopup6, MenuItem.OpenWorkpaperReference, MsoButtonStyle.msoButtonCaption, "openwp_magenta.bmp", "OpenWPRef");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.QuickLinkJumpToTaxByGroup, MsoButtonStyle.msoButtonCaption, "quik_link_magenta.bmp", "QuickLink_JumpToTaxByGroup");
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.QuickLinkActivateUpdates, MsoButtonStyle.msoButtonCaption, "", "QuickLink_ActivateUpdates", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.SpellCheck, MsoButtonStyle.msoButtonCaption, "SpellCheck_magenta.bmp", "SpellCheck_OnClick", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(commandBarPopup, MenuItem.Properties, MsoButtonStyle.msoButtonCaption, "", "LeadSheet_Property");
		}

		/// <summary>
		/// Reset returns the Cell bar to its default items, which removes engagement items added by
		/// an earlier build before they are appended again.
		/// </summary>
		private static void PopulateCellCommandBar(CommandBar cellCommandBar)
		{
			if (cellCommandBar != null)
			{
				cellCommandBar.Reset();
			}
			// The Cell bar items repeat the toolbar's link, journal-entry link, import, QuickLink,
			// Name, Date, tickmark and reference items, with captions only.
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.CopyTbLink, MsoButtonStyle.msoButtonCaption, "TBCopy_magenta.bmp", "Copy_TB_Link", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.PasteTbLink, MsoButtonStyle.msoButtonCaption, "TBPaste_magenta.bmp", "Get_Paste_Tb_Link");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.InsertTbLink, MsoButtonStyle.msoButtonCaption, "inslink_magenta.bmp", "TB_Link_Function");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.DrillDownTbLink, MsoButtonStyle.msoButtonCaption, "drilllink_magenta.bmp", "TBLinkDrillDown");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.AddJeWithLinks, MsoButtonStyle.msoButtonCaption, "JELink_Add.bmp", "JE_EntryLinkAdd");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.AddLinksToExistingJe, MsoButtonStyle.msoButtonCaption, "JELink_Edit.bmp", "JE_SummaryLinkEdit");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.RefreshAllJeLinks, MsoButtonStyle.msoButtonCaption, "JELink_Refresh.bmp", "JE_EntryLinkRefreshAll");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.PasteTbImport, MsoButtonStyle.msoButtonCaption, "importtb_magenta.bmp", "Paste_Import_Setup");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.PasteTbImportFund, MsoButtonStyle.msoButtonCaption, "paste_funds_import_enabled.bmp", "Paste_Fund_Import");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.QuickLinkJumpToTaxByGroup, MsoButtonStyle.msoButtonCaption, "quik_link_magenta.bmp", "QuickLink_JumpToTaxByGroup", string.Empty, true);
			PopulateNamePopup(cellCommandBar.AddCommandBarPopupSafely(MenuItem.Name, string.Empty, string.Empty, string.Empty, true));
			PopulateDatePopup(cellCommandBar.AddCommandBarPopupSafely(MenuItem.Date, string.Empty, string.Empty, string.Empty));
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.TickmarkToolbar, MsoButtonStyle.msoButtonCaption, "tm_magenta.bmp", "ShowTickmark", string.Empty, true);
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.InsertWorkpaperReference, MsoButtonStyle.msoButtonCaption, "inswp_magenta.bmp", "WPReference");
			CommandBarHelper.AddCommandBarControl(cellCommandBar, MenuItem.OpenWorkpaperReference, MsoButtonStyle.msoButtonCaption, "openwp_magenta.bmp", "OpenWPRef");
		}

		/// <summary>
		/// Builds three submenus: engagement, client and firm information. Each button passes its
		/// caption both as the caption and as the last argument.
		/// </summary>
		private static void PopulateNamePopup(CommandBarPopup namePopup)
		{
			CommandBarPopup commandBarPopup = namePopup.AddCommandBarPopupSafely(MenuItem.EngagementInfo);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderName, "Get_Project_Name", string.Empty, MenuItem.BinderName);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderIndex, "Get_Binder_ID", string.Empty, MenuItem.BinderIndex);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderDescription, "Get_BinderDesc", string.Empty, MenuItem.BinderDescription);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderDueDate, "Get_BinderDelivDT", string.Empty, MenuItem.BinderDueDate);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderType, "Get_BinderType", string.Empty, MenuItem.BinderType);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderChargeCode, "Get_BinderChrgCode", string.Empty, MenuItem.BinderChargeCode);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.LeadPartner, "Get_BinderLead", string.Empty, MenuItem.LeadPartner);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderDateOfReport, "Get_BinderDateOfReport", string.Empty, MenuItem.BinderDateOfReport);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.BinderReportReleaseDate, "Get_BinderReportReleaseDate", string.Empty, MenuItem.BinderReportReleaseDate);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.WorkpaperName, "Get_Workpaper_Name", string.Empty, MenuItem.WorkpaperName);
			commandBarPopup.AddCommandBarButtonSafely(MenuItem.WorkPaperIndex, "Get_Workpaper_Index", string.Empty, MenuItem.WorkPaperIndex);
			CommandBarPopup commandBarPopup2 = namePopup.AddCommandBarPopupSafely(MenuItem.ClientInfo);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientName1, "Get_Client_Name", string.Empty, MenuItem.ClientName1);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientName2, "Get_Client_Name2", string.Empty, MenuItem.ClientName2);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientIndex, "Get_CLIENTID", string.Empty, MenuItem.ClientIndex);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientAddress1, "Get_CLIENTADDRESS1", string.Empty, MenuItem.ClientAddress1);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientAddress2, "Get_CLIENTADDRESS2", string.Empty, MenuItem.ClientAddress2);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientCity, "Get_CLIENTCITY", string.Empty, MenuItem.ClientCity);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientState, "Get_CLIENTSTATE", string.Empty, MenuItem.ClientState);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientZip, "Get_CLIENTZIP", string.Empty, MenuItem.ClientZip);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientCountry, "Get_CLIENTCountry", string.Empty, MenuItem.ClientCountry);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientPhone, "Get_CLIENTPHONE", string.Empty, MenuItem.ClientPhone);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientFax, "Get_CLIENTFAX", string.Empty, MenuItem.ClientFax);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientUrl, "Get_CLIENTURL", string.Empty, MenuItem.ClientUrl);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.PrimaryEmail, "Get_Primary_Email", string.Empty, MenuItem.PrimaryEmail);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.SecondaryEmail, "Get_Secondary_Email", string.Empty, MenuItem.SecondaryEmail);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientEntityType, "Get_CLIENTTYPE", string.Empty, MenuItem.ClientEntityType);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientIndustry, "Get_CLIENTINDUSTRY", string.Empty, MenuItem.ClientIndustry);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientFederalId, "Get_CLIENTFEIN", string.Empty, MenuItem.ClientFederalId);
			commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientStateId, "Get_CLIENTSTATEID", string.Empty, MenuItem.ClientStateId);
			// The alternate tax id button is added only when its localized caption is not "??";
			// otherwise the client submenu goes without it.
			if (Localizer.MenuItem.ClientAternateTaxId != "??")
			{
				commandBarPopup2.AddCommandBarButtonSafely(MenuItem.ClientAternateTaxId, "Get_CLIENTABN", string.Empty, MenuItem.ClientAternateTaxId);
			}
			CommandBarPopup commandBarPopup3 = namePopup.AddCommandBarPopupSafely(MenuItem.FirmInfo);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmName, "Get_FIRMNAME", string.Empty, MenuItem.FirmName);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmAddress1, "Get_FIRMADDRESS1", string.Empty, MenuItem.FirmAddress1);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmAddress2, "Get_FIRMADDRESS2", string.Empty, MenuItem.FirmAddress2);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmCity, "Get_FIRMCITY", string.Empty, MenuItem.FirmCity);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmState, "Get_FIRMSTATE", string.Empty, MenuItem.FirmState);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmZip, "Get_FIRMZIP", string.Empty, MenuItem.FirmZip);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmCountry, "Get_FIRMCountry", string.Empty, MenuItem.FirmCountry);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmPhone, "Get_FIRMPHONE", string.Empty, MenuItem.FirmPhone);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmFax, "Get_FIRMFAX", string.Empty, MenuItem.FirmFax);
			commandBarPopup3.AddCommandBarButtonSafely(MenuItem.FirmUrl, "Get_FIRMURL", string.Empty, MenuItem.FirmUrl);
		}

		/// <summary>
		/// Four submenus each get 36 numbered buttons, so every Date popup holds 144 numbered items
		/// beside six fixed buttons. The helper runs four times per build: toolbar, Engagement menu
		/// and both Cell bars.
		/// </summary>
		private static void PopulateDatePopup(CommandBarPopup datePopup)
		{
			datePopup.AddCommandBarButtonSafely(MenuItem.CurrentYear, "Get_Current_Year", string.Empty, MenuItem.CurrentYear);
			CommandBarPopup priorYearPopup = datePopup.AddCommandBarPopupSafely(MenuItem.PriorYear);

			for (int i = 1; i <= 36; i++)
			{
				// The caption is the localized prefix plus the number, and the action is the
				// quoted macro name. For i = 3 that is MenuItem.Py + 3 with action "'Get_PY3'".
				priorYearPopup.AddCommandBarButtonSafely(MenuItem.Py + i, "'Get_PY" + i + "'", string.Empty, MenuItem.Py + i);
			}

			datePopup.AddCommandBarButtonSafely(MenuItem.CurrentYearBegin, "Get_Current_Year_Beg", string.Empty, MenuItem.CurrentYearBegin);
			datePopup.AddCommandBarButtonSafely(MenuItem.CurrentYearEnd, "Get_Current_Year_End", string.Empty, MenuItem.CurrentYearEnd);
			datePopup.AddCommandBarButtonSafely(MenuItem.CurrentPeriodBegin, "Get_Current_Period_Beg", string.Empty, MenuItem.CurrentPeriodBegin);
			datePopup.AddCommandBarButtonSafely(MenuItem.CurrentPeriodEnd, "Get_Current_Period_End", string.Empty, MenuItem.CurrentPeriodEnd);
			CommandBarPopup priorYearEndPopup = datePopup.AddCommandBarPopupSafely(MenuItem.PriorYearEnd);

			// Add Prior Year End functions to menu
			for (int i = 1; i <= 36; i++)
			{
				// Same pattern as the prior-year loop, with the Pye prefix and "'Get_PYE" action
				// names.
				priorYearEndPopup.AddCommandBarButtonSafely(MenuItem.Pye + i, "'Get_PYE" + i + "'", string.Empty, MenuItem.Pye + i);
			}

			CommandBarPopup priorPeriodBegin = datePopup.AddCommandBarPopupSafely(MenuItem.PriorPeriodBegin);

			// Add Prior Period Begin functions to menu
			for (int i = 1; i <= 36; i++)
			{
				priorPeriodBegin.AddCommandBarButtonSafely(MenuItem.Ppb + i, "'Get_PPB" + i + "'", string.Empty, MenuItem.Ppb + i);
			}

			CommandBarPopup priorPeriodEnd = datePopup.AddCommandBarPopupSafely(MenuItem.PriorPeriodEnd);

			// Add Prior Period End functions to menu
			for (int i = 1; i <= 36; i++)
			{
				priorPeriodEnd.AddCommandBarButtonSafely(MenuItem.Ppe + i, "'Get_PPE" + i + "'", string.Empty, MenuItem.Ppe + i);
			}
			datePopup.AddCommandBarButtonSafely(MenuItem.PeriodSequence, "Get_PERIODSQ", string.Empty, MenuItem.PeriodSequence);
		}


		/* ********************************************************************************** */
		/* All Toolbar & MENU creaton functions are end here                                  */
		/* ********************************************************************************** */
		/// <summary>
		/// This method is intended to put menu items for the workpapers menu on the file menu
		/// of excel.  We need these menu items to be accessible without an engagement open.
		/// </summary>
		/// <param name="application"></param>
		public static void CreateNonEngagementInterface(Office_Excel._Application application)
		{
			// RefreshMenusAndToolbars shows these two entries only when the active workbook is not
			// a workpaper.
			CommandBarPopup filePopup = GetFilePopup(application);
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.SaveToEngagementBinder, MsoButtonStyle.msoButtonCaption, "SaveToBinder.bmp", "SaveToEngagementBinder");
			CommandBarHelper.AddCommandBarControl(filePopup, MenuItem.CopyQuickBooksToClipBoard, MsoButtonStyle.msoButtonCaption, "import_excel_quickbooks_data_enabled.bmp", "ImportFromQuickBook");
		}

		/// <summary>
		/// Shows the View/Group bar as a side effect of every lookup, then returns the control with
		/// caption ColumnViewText, or null if the cast fails.
		/// </summary>
		private static CommandBarComboBox GetViewComboBox(Office_Excel._Application excelApp)
		{
			try
			{
				ExcelApplication.ShowCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar, true);
				return
					(ExcelApplication.GetCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar).GetCommandBarControlSafely(ColumnViewText) as
					 CommandBarComboBox);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool PopulateViewComboBox(ICommandContextExcel commandContext, int viewIdToSelect)
		{
			try
			{
				// Non-trial-balance or conflicted workpapers return false with the combo
				// untouched, which is also what RefreshMenusAndToolbars relies on for other
				// workbooks.
				if (!commandContext.Workpaper.IsTrialBalance || commandContext.Workpaper.IsConflict)
				{
					return false;
				}
				CommandBarComboBox viewComboBox = GetViewComboBox(commandContext.ExcelApp);
				if (viewComboBox == null)
				{
					return false;
				}
				viewComboBox.Enabled = true;
				// The list is cleared before it is refilled, so repeated refreshes do not
				// duplicate entries.
				viewComboBox.Clear();
				// The saved id is read before the loop so it can be compared with the selection
				// that results at the end.
				int savedViewId = GetSavedViewId(commandContext.Workbook);
				int index = 1;
				bool flag = true;
				// Views are added in Id order at explicit 1-based positions, so index equals the
				// ListIndex of the item just added.
				foreach (ITbviewEntity tbViewEntity in commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).Tbviews.OrderBy(v => v.Id))
				{
					viewComboBox.AddItem(tbViewEntity.Name, index);
					// The first item is always selected, and a later match on viewIdToSelect moves
					// the selection. With view ids 3, 5 and 8 and a target of 5, ListIndex goes to
					// 1, then 2. With an unknown target such as -1 it stays at 1.
					if (flag || tbViewEntity.Id == viewIdToSelect)
					{
						flag = false;
						viewComboBox.ListIndex = index;
					}
					index++;
				}
				// The id is read back through the combo's text and matched by view name, so two
				// views with the same name resolve to the first one found.
				int selectedViewId = GetSelectedViewId(commandContext);
				ViewId = selectedViewId;
				// Example: with no saved property the saved id is -1. Selecting view 3 then
				// differs, so 3 is saved and true is returned to signal a changed view.
				if (selectedViewId != savedViewId)
				{
					SaveViewId(commandContext, selectedViewId);
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static void SaveViewId(ICommandContextExcel commandContext, int viewId)
		{
			try
			{
				// ViewId is updated even for non-trial-balance workpapers, but the workbook
				// property is written only for trial balances.
				ViewId = viewId;
				if (commandContext.Workpaper.IsTrialBalance)
				{
					ITrialBalanceEntity trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
					// The property is written inside a protection scope. For fund trial balances
					// the scope gets null; otherwise it gets a fixed string.
					using (ScopeExcelWorkbookProtection scopeExcelWorkbookProtection = new ScopeExcelWorkbookProtection(commandContext.Workbook, trialBalance.IsFund ? null : "NoSystem"))
					{
						InteropCDPHelper.SetCdp(commandContext.Workbook, "ColumnName", viewId.ToString());
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static void SaveViewId_Ribbon(ICommandContextExcel commandContext, string viewName)
		{
			try
			{
				// Maps the ribbon's view name to an id. An unknown name gives -1, which matches no
				// view, so PopulateViewComboBox falls back to the first view.
				ITbviewEntity tbViewEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).Tbviews.FirstOrDefault(v => v.Name == viewName);
				int viewIdToSelect = (tbViewEntity == null) ? -1 : tbViewEntity.Id;
				PopulateViewComboBox(commandContext, viewIdToSelect);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static int GetSavedViewId(Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// -1 is the default passed to the helper, and it never equals a real view id in
				// the comparisons that follow.
				return InteropCDPHelper.GetCdpAsInt(workbook, "ColumnName", -1);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static int GetSelectedViewId(ICommandContextExcel commandContext)
		{
			try
			{
				CommandBarComboBox viewComboBox = GetViewComboBox(commandContext.ExcelApp);
				if (viewComboBox == null)
				{
					return -1;
				}
				// Matched by the combo's text against view names. A missing combo or a text with
				// no matching view both give -1.
				ITbviewEntity tbViewEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).Tbviews.FirstOrDefault(v => v.Name == viewComboBox.Text);
				if (tbViewEntity == null)
				{
					return -1;
				}
				return tbViewEntity.Id;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool SavedViewExists(ICommandContextExcel commandContext)
		{
			try
			{
				// Always true for non-trial-balance workpapers. For a trial balance it checks that
				// a view with the saved id still exists, reading the saved id again for each view
				// tested. A saved -1 finds none, which makes IsRefreshNeed true.
				return !commandContext.Workpaper.IsTrialBalance || commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).Tbviews.FirstOrDefault(v => v.Id == GetSavedViewId(commandContext.Workbook)) != null;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private static CommandBarComboBox GetGroupingListComboBox(Office_Excel._Application excelApp)
		{
			try
			{
				// Same side effect as GetViewComboBox: every lookup shows the View/Group bar.
				ExcelApplication.ShowCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar, true);
				return
					(ExcelApplication.GetCommandBarSafely(excelApp, MenuItem.ViewAndGroupingCommandBar).GetCommandBarControlSafely(GroupingListText) as
					 CommandBarComboBox);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool PopulateGroupingListComboBox(ICommandContextExcel commandContext, int groupingListIdToSelect)
		{
			try
			{
				// Same early exit as PopulateViewComboBox, so non-trial-balance or conflicted
				// workpapers leave the grouping combo untouched.
				if (!commandContext.Workpaper.IsTrialBalance || commandContext.Workpaper.IsConflict)
				{
					return false;
				}
				CommandBarComboBox groupingListComboBox = GetGroupingListComboBox(commandContext.ExcelApp);
				if (groupingListComboBox == null)
				{
					return false;
				}
				groupingListComboBox.Enabled = true;
				groupingListComboBox.Clear();
				int savedGroupingListId = GetSavedGroupingListId(commandContext.Workbook);
				int index = 1;
				bool flag = true;
				// Grouping lists are ordered by Sequence rather than Id. AddItem with Type.Missing
				// appends at the end, so the index counter still tracks each item's 1-based
				// position.
				foreach (IGroupingListEntity groupingListEntity in commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).GroupingLists.OrderBy(gl => gl.Sequence))
				{
					groupingListComboBox.AddItem(groupingListEntity.Name, Type.Missing);
					// Same selection rule as the view combo: the first item is selected, then any
					// list whose id matches the target replaces it.
					if (flag || groupingListEntity.Id == groupingListIdToSelect)
					{
						flag = false;
						groupingListComboBox.ListIndex = index;
					}
					index++;
				}
				// Read back by the combo's text, so grouping lists with duplicate names resolve to
				// the first match.
				int selectedGroupingListId = GetSelectedGroupingListId(commandContext);
				GroupingListId = selectedGroupingListId;
				// True is returned only when the resolved id differs from the one stored in the
				// workbook, and only then is the new id saved.
				if (selectedGroupingListId != savedGroupingListId)
				{
					SaveGroupingListId(commandContext, selectedGroupingListId);
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static void SaveGroupingListId(ICommandContextExcel commandContext, int groupingListId)
		{
			try
			{
				// The static GroupingListId is updated first, even when the workpaper is not a
				// trial balance and nothing is written.
				GroupingListId = groupingListId;
				if (commandContext.Workpaper.IsTrialBalance)
				{
					ITrialBalanceEntity trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
					// Same protection scope as SaveViewId, with the id stored as text under
					// "GroupingName".
					using (ScopeExcelWorkbookProtection scopeExcelWorkbookProtection = new ScopeExcelWorkbookProtection(commandContext.Workbook, trialBalance.IsFund ? null : "NoSystem"))
					{
						InteropCDPHelper.SetCdp(commandContext.Workbook, "GroupingName", groupingListId.ToString());
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static void SaveGroupingListId_Ribbon(ICommandContextExcel commandContext, string groupingListName)
		{
			try
			{
				// An unknown name gives -1, so the first grouping list in Sequence order ends up
				// selected.
				IGroupingListEntity groupingListEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).GroupingLists.FirstOrDefault(gl => gl.Name == groupingListName);
				int groupingListIdToSelect = (groupingListEntity == null) ? -1 : groupingListEntity.Id;
				PopulateGroupingListComboBox(commandContext, groupingListIdToSelect);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static int GetSavedGroupingListId(Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// Returns -1 when no grouping list id is stored, and -1 matches no list.
				return InteropCDPHelper.GetCdpAsInt(workbook, "GroupingName", -1);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static int GetSelectedGroupingListId(ICommandContextExcel commandContext)
		{
			try
			{
				CommandBarComboBox groupingListComboBox = GetGroupingListComboBox(commandContext.ExcelApp);
				if (groupingListComboBox == null)
				{
					return -1;
				}
				// Returns -1 when the combo is missing or its text names no grouping list of the
				// trial balance.
				IGroupingListEntity groupingListEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).GroupingLists.FirstOrDefault(gl => gl.Name == groupingListComboBox.Text);
				if (groupingListEntity == null)
				{
					return -1;
				}
				return groupingListEntity.Id;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool SavedGroupingListExists(ICommandContextExcel commandContext)
		{
			try
			{
				// Always true for non-trial-balance workpapers; otherwise true only when a
				// grouping list with the saved id still exists.
				return !commandContext.Workpaper.IsTrialBalance || commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid).GroupingLists.FirstOrDefault(gl => gl.Id == GetSavedGroupingListId(commandContext.Workbook)) != null;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool LastRefreshNeedsUpdate(ICommandContextExcel commandContext)
		{
			try
			{
				ITrialBalanceEntity tbEntity;

				// A trial balance workpaper checks its own entity. A lead-sheet report reads the
				// TBGUID workbook property as an AlternateWorkpaperGuid to find its source trial
				// balance.
				if (commandContext.Workpaper.IsTrialBalance)
				{
					tbEntity = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
				}
				else if (commandContext.Workpaper.IsLSReport)
				{
					var tbGuid = (AlternateWorkpaperGuid)InteropCDPHelper.GetWorkbookCDPAsString(commandContext.Workbook, "TBGUID");
					tbEntity = commandContext.Binder.GetTrialBalance(tbGuid);
				}
				else
				{
					// Any other workpaper type always reports that a refresh is needed.
					return true;
				}

				// diff stays 0 when no trial balance entity is found, so then only the view and
				// group tests decide.
				double diff = 0;
				if (tbEntity != null)
				{
					// The timestamp is stored per sheet under "LastRefreshTimeStamp:" plus the
					// sheet name. The default is DateTime.MinValue formatted and parsed back,
					// which yields a huge diff and so a refresh.
					var lastRefreshTimestamp = DateTime.Parse(InteropCDPHelper.GetCdpAsString(commandContext.Workbook, "LastRefreshTimeStamp:" + commandContext.Sheet.Name, DateTime.MinValue.ToString()));
					// Both dates go through ToString and Parse in the current culture. The general
					// format has no fractional seconds, so the comparison is done in whole
					// seconds.
					var lastTbUpdate = DateTime.Parse(tbEntity.LastUpdateDtTm.ToString());
					var time = lastTbUpdate.Subtract(DateTime.Parse(lastRefreshTimestamp.ToString()));
					// Example: trial balance updated at 10:00:05, sheet last refreshed at
					// 10:00:03. That gives diff = 2, and since |2| is at least 1 a refresh is
					// needed. Either direction counts, because of Math.Abs.
					diff = time.TotalSeconds;
				}
				var lastView = InteropCDPHelper.GetCdpAsString(commandContext.Workbook, "TbView:" + commandContext.Sheet.Name, "");
				var lastGroup = InteropCDPHelper.GetCdpAsString(commandContext.Workbook, "Group:" + commandContext.Sheet.Name, "");
				// These are substring tests: a stored "12" contains "1" and "2", so a ViewId of 1
				// or 2 counts as found. An empty stored value with any ViewId counts as missing.
				var idxView = lastView.IndexOf(ViewId.ToString()) == -1;
				var idxGroup = lastGroup.IndexOf(GroupingListId.ToString()) == -1;
				// Lead-sheet reports ignore view and grouping changes and depend only on the
				// timestamp difference.
				if (commandContext.Workpaper.IsLSReport)
				{
					idxView = false;
					idxGroup = false;
				}
				return Math.Abs(diff) >= 1 || idxView || idxGroup;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool IsRefreshNeed(ICommandContextExcel commandContext)
		{
			try
			{
				// Short-circuits in order: the timestamp, view and group test first, then whether
				// the saved view and grouping list still exist in the trial balance.
				return LastRefreshNeedsUpdate(commandContext) || !SavedViewExists(commandContext) || !SavedGroupingListExists(commandContext);
			}
			catch (Exception)
			{
				throw;
			}
		}

	}
}
