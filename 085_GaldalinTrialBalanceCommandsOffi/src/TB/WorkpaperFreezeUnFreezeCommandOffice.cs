/*
 * Freezes or unfreezes a workpaper open in Excel or Word after checking the user's rights and the
 * workpaper's current state. For Excel, it lifts sheet protection, changes the workbook through
 * InvokeInternal, records the new state with a FreezeUnFreezeRequest, and reverses the workbook
 * change if that fails before saving the workbook. For Word, only the request is sent. When fromWm
 * is false, menus and the window caption's frozen marker are also updated. An
 * ErrorMessageException is swallowed, returning false, only during a multi-workpaper run with
 * fromWm true.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Constants = Microsoft.VisualBasic.Constants;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
	public static class WorkpaperFreezeUnFreezeCommandOffice
	{
		/// <summary>
		/// Returns true once the freeze or unfreeze is applied, and false if the user declines the
		/// prompt or a batch error is swallowed. Validation and step failures surface as
		/// ErrorMessageException.
		/// </summary>
		public static bool Invoke(ICommandContextExcel commandContext, bool freeze, bool fromWm = true, bool multipleWorkpapersSelected = false)
		{
			bool returnInvoke;
			
			try
			{
				Validate(commandContext, freeze);
				// The confirmation prompt appears only when fromWm is false. A result of 7, the
				// Visual Basic No answer, cancels with false before anything changes.
				if (!fromWm && 7 == ErrorHandler.DisplayMessageBox(freeze ? MessageId.FreezeConfirmation : MessageId.UnFreezeConfirmation, Constants.vbYesNo))
				{
					returnInvoke = false;
				}
				else
				{
					ProtectionStatus protectionStatus = default(ProtectionStatus);
					// The protection scope is disposed when the block ends, including when a
					// failure below throws out of it.
					using(var xlsProtect = new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, false, out protectionStatus))
					{
						// This nested if has no braces. The worksheet is unprotected only when the
						// sheet was not already unprotected, and failing to unprotect aborts with
						// the freeze or unfreeze failure message.
						if (protectionStatus != ProtectionStatus.Unprotected)
						if (!ExcelProtection.UnprotectWorksheetIfNeeded(commandContext.Workbook, true))
						   throw new ErrorMessageException(freeze ? MessageId.FreezeFailure : MessageId.UnfreezeFailure);

						// The workbook is changed first and the state is recorded afterwards, so a
						// rejected request can be undone by applying the opposite operation.
						if (InvokeInternal(commandContext, freeze))
						{
							using (IContext currentContext = Context.Instance)
							{
								var request = new FreezeUnFreezeRequest() { BinderGuid = commandContext.BinderGuid, WorkpaperGuid = commandContext.WorkpaperGuid, Freeze = freeze };
								currentContext.RequestSink.Handle(request);
								if (!request.Result.Success)
								{
									// Rolls the workbook back to its previous state so it matches
									// the stored state, then reports the save error.
									InvokeInternal(commandContext, !freeze);
									throw new ErrorMessageException(freeze ? MessageId.FreezeSaveWithErrors : MessageId.UnfreezeSaveWithErrors);
								}
							}

							// Protection is reapplied only on the success path; both failure
							// branches throw before reaching it.
							mdlWorkBookFromFensatiaXla.ProtectFundReportSheet(commandContext.Workbook, true);
						}
						else
						{
							// InvokeInternal reported failure, so the opposite operation is
							// applied to reverse any partial change before throwing.
							InvokeInternal(commandContext, !freeze);
							throw new ErrorMessageException(freeze ? MessageId.FreezeSaveWithErrors : MessageId.UnfreezeSaveWithErrors);
						}
					}

					// The flag is raised only around this save and cleared right after it.
					ExcelApplicationEvents.IgnoreTooManyStylesOnSave = true;
					ExcelWorkbook.SaveWorkbookWithoutExcelConvert(commandContext.Workbook);
					ExcelApplicationEvents.IgnoreTooManyStylesOnSave = false;

					if (fromWm)
					{
						returnInvoke = true;
					}
					else
					{
						ExcelCommandBarHelper.RefreshMenusAndToolbars(commandContext);
						// The frozen marker is appended only if the caption lacks it, so repeated
						// freezes never duplicate it. Excel2000 workpapers never receive it.
						if (freeze && !commandContext.ExcelApp.ActiveWindow.Caption.Contains(Localizer.MenuItem.Frozen) && ((ICommandContext)commandContext).Workpaper.WorkpaperType != WorkpaperType.Excel2000)
							commandContext.ExcelApp.ActiveWindow.Caption = commandContext.ExcelApp.ActiveWindow.Caption + Localizer.MenuItem.Frozen;
						else if (!freeze)
						{
							// After unfreezing, the workpaper is refreshed before the marker is
							// stripped from the caption.
							WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
							commandContext.ExcelApp.ActiveWindow.Caption = commandContext.ExcelApp.ActiveWindow.Caption.Replace(Localizer.MenuItem.Frozen, string.Empty);
						}

						returnInvoke = true;
					}
				}

			}
			catch (ErrorMessageException )
			{
				// Only a multi-workpaper run started with fromWm true continues past a failed
				// workpaper; every other caller receives the exception.
				if ((fromWm && multipleWorkpapersSelected))
				{
					//ignore frozen or not frozen in engagement when performing multiple freeze/unfreeze
					returnInvoke = false;
				}
				else
					throw;
			}

			return returnInvoke;
		}

		/// <summary>
		/// Unfreezes the workbook itself for saving as a template. It sends no
		/// FreezeUnFreezeRequest, saves nothing and touches no caption, so the stored frozen state
		/// is left as it was.
		/// </summary>
		public static bool InvokeUnfreezeForSaveAsTemplate(ICommandContextExcel commandContext)
		{
			if (commandContext.AvailableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId._tryCreateFeatureInEngagement);
			}

			if (!commandContext.Workpaper.IsFrozen)
			{
				throw new ErrorMessageException(MessageId.CouldNotUnFreezeWorkpaper);
			}

			// Both workbook and worksheet protection must be lifted; either failure reports that a
			// frozen workbook cannot be saved as a template.
			if (!ExcelProtection.UnprotectWorkbookIfNeeded(commandContext))
			{
				throw new ErrorMessageException(MessageId.FrozenWorkbookCannotBeSavedAsTemplate);
			}

			if (!ExcelProtection.UnprotectWorksheetIfNeeded(commandContext.Workbook, true))
			{
				throw new ErrorMessageException(MessageId.FrozenWorkbookCannotBeSavedAsTemplate);
			}
			
			return InvokeInternal(commandContext, false);
		}

		/// <summary>
		/// Runs the Excel freeze or unfreeze under TBStateMgr as the Freeze process. The closure
		/// writes the outcome into result.
		/// </summary>
		private static bool InvokeInternal(ICommandContextExcel commandContext, bool freeze)
		{
			// Stays false unless the lambda runs and its call succeeds.
			bool result = false;
			TBStateMgr.Run(commandContext, TBProcess.Freeze, () => result = freeze ? ExcelFreezeUnfreeze.Freeze(commandContext) : ExcelFreezeUnfreeze.Unfreeze(commandContext));

			return result;
		}

		/// <summary>
		/// Each check throws on the first failure, so the order decides which message the user
		/// sees. Freezing needs an unfrozen workpaper and freeze rights, and unfreezing needs a
		/// frozen one and unfreeze rights.
		/// </summary>
		private static void Validate(ICommandContextExcel commandContext, bool freeze)
		{
			if (commandContext.AvailableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId._tryCreateFeatureInEngagement);
			}

			if (freeze)
			{
				if (commandContext.Workpaper.IsFrozen )
				{
					throw new ErrorMessageException(MessageId.AlreadyFrozen);
				}
				if (!BinderEntityQueries.GetUserFreezeRight(commandContext.BinderGuid))
				{
					throw new ErrorMessageException(MessageId.NoFreezeRightsOnEntity);
				}

				// Only these two formula-length codes block freezing; any other code passes.
				switch (ExcelFreezeUnfreeze.ValidateFreezeFormulaLength(commandContext.Workbook))
				{
					case ExcelFreezeUnfreeze.FormulaLengthMessageCode.charactersExceedLimit:
						throw new ErrorMessageException(MessageId.ImportFormulaTooLong);
					case ExcelFreezeUnfreeze.FormulaLengthMessageCode.charactersExceedLimitWithWarning:
						throw new ErrorMessageException(MessageId.ImportFormulaTooLongWithWarning);
				}
			}
			else
			{
				if (!commandContext.Workpaper.IsFrozen )
				{
					throw new ErrorMessageException(MessageId.CouldNotUnFreezeWorkpaper);
				}
				if (!BinderEntityQueries.GetUserUnFreezeRight(commandContext.BinderGuid))
				{
					throw new ErrorMessageException(MessageId.NoUnFreezeRightsOnEntity);
				}
			}

			// Rejects a workbook Excel opened read-only from a shared file room when the workpaper
			// itself is not read-only.
			if (TBLiveEditMgr.IsFileRoomShared() && commandContext.ExcelApp.ActiveWorkbook.ReadOnly && !commandContext.Workpaper.IsReadOnly)
				throw new ErrorMessageException(MessageId.ReadOnlyFileRoomFile, MsgBoxStyle.Information);
		}


		/// <summary>
		/// Word variant. The document is not altered and nothing is saved; only the stored state,
		/// the cached flag and the interface change.
		/// </summary>
		public static bool Invoke(ICommandContextWord commandContext, bool freeze, bool fromWm = true, bool multipleWorkpapersSelected = false)
		{
			bool returnInvoke;

			try
			{
				Validate(commandContext, freeze, fromWm);

				using (IContext currentContext = Context.Instance)
				{
					var request = new FreezeUnFreezeRequest() { BinderGuid = commandContext.BinderGuid, WorkpaperGuid = commandContext.WorkpaperGuid, Freeze = freeze };
					currentContext.RequestSink.Handle(request);
					if (!request.Result.Success)
						throw new ErrorMessageException(freeze ? MessageId.FreezeSaveWithErrors : MessageId.UnfreezeSaveWithErrors);
				}

				if (fromWm)
				{
					returnInvoke = true;
				}
				else
				{
					// Drops the cached IsWorkpaperFrozen value so that later reads fetch the new
					// state.
					StateCacheMgr.Instance.DiscardDocState((string)(EntityGuid)commandContext.BinderGuid, (string)(EntityGuid)commandContext.WorkpaperGuid, "IsWorkpaperFrozen");
					CommandBarHelper.RefreshFreezeUnfreezeButtons(commandContext.WordApp, freeze);

					if(freeze && !commandContext.WordApp.ActiveWindow.Caption.Contains(Localizer.MenuItem.Frozen))
						commandContext.WordApp.ActiveWindow.Caption = commandContext.WordApp.ActiveWindow.Caption + Localizer.MenuItem.Frozen;
					else if (!freeze)
						commandContext.WordApp.ActiveWindow.Caption = commandContext.WordApp.ActiveWindow.Caption.Replace(Localizer.MenuItem.Frozen, string.Empty);

					returnInvoke = true;
				}
			}
			catch (ErrorMessageException)
			{
				if ((fromWm && multipleWorkpapersSelected))
				{
					//ignore frozen or not frozen in engagement when performing multiple freeze/unfreeze
					returnInvoke = false;
				}
				else
					throw;
			}

			return returnInvoke;
		}

		/// <summary>
		/// Adds Word-only checks after the freeze or unfreeze checks: published, trashed or
		/// conflicting workpapers are always rejected.
		/// </summary>
		private static void Validate(ICommandContextWord commandContext, bool freeze, bool fromWm)
		{
			if (commandContext.AvailableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId._tryCreateFeatureInEngagement);
			}
			if (freeze)
			{
				if (commandContext.Workpaper.IsFrozen )
				{
					throw new ErrorMessageException(MessageId.AlreadyFrozen);
				}
				if (!BinderEntityQueries.GetUserFreezeRight(commandContext.BinderGuid))
				{
					throw new ErrorMessageException(MessageId.NoFreezeRightsOnEntity);
				}
			}
			else
			{
				if (!commandContext.Workpaper.IsFrozen )
				{
					throw new ErrorMessageException(MessageId.CouldNotUnFreezeWorkpaper);
				}
				if (!BinderEntityQueries.GetUserUnFreezeRight(commandContext.BinderGuid))
				{
					throw new ErrorMessageException(MessageId.NoUnFreezeRightsOnEntity);
				}
			}
			if (commandContext.Workpaper.IsPublished)
			{
				throw new ErrorMessageException(MessageId.WordAreaIsPublished);
			}
			if (commandContext.Workpaper.IsInTrashOrConflict)
			{
				throw new ErrorMessageException(MessageId.WorkpaperInConflictOrDeleted);
			}
			// Lock and read-only checks apply only when fromWm is false.
			if (Conversions.ToBoolean(commandContext.Workpaper.IsLocked && !fromWm))
			{
				throw new ErrorMessageException(MessageId.WorkpaperIsLocked);
			}
			if (Conversions.ToBoolean((commandContext.Workpaper.IsReadOnly || commandContext.Binder.IsFinalized) && !fromWm))
			{
				throw new ErrorMessageException(MessageId.CannotEditInReadOnlyMode);
			}

			if (Conversions.ToBoolean(TBLiveEditMgr.IsFileRoomShared() && commandContext.Document.ReadOnly && !commandContext.Workpaper.IsReadOnly))
				throw new ErrorMessageException(MessageId.ReadOnlyFileRoomFile, MsgBoxStyle.Information);
		}
	}
}
