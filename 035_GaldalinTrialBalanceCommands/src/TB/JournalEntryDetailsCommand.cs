/*
 * Static command entry points for trial-balance features. Most of them check the command context
 * (an engagement workpaper, a trial balance not in trash or conflict, a TB license) and throw
 * ErrorMessageException with a message id at the first failed check, then build and run an
 * orchestrator. Several wrap their work in TBStateMgr.Run with a TBProcess value, and others call
 * an orchestrator's RunWithStateMgr. Results such as a refresh flag or the selected view list come
 * back from the orchestrator to the caller.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.JournalEntryDetail;
using PostSharp;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Commands.TB
{
	public static class JournalEntryDetailsCommand
	{
		/// <summary>
		/// The trial balance check comes first, so a binder without a usable trial balance reports
		/// _1456 even when the license is also missing.
		/// </summary>
		private static void Validate(ICommandContext commandContext)
		{
			bool flag = !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
			if (flag)
			{
				throw new ErrorMessageException(MessageId._1456);
			}
			bool flag2 = !LicenseEntityQueries.HasTBLicense();
			if (flag2)
			{
				throw new ErrorMessageException(MessageId._47);
			}
		}

		/// <summary>
		/// Same as the overload below, with a null baseLink.
		/// </summary>
		public static void Invoke(ICommandContext commandContext, out bool refreshStatus)
		{
			JournalEntryDetailsCommand.Invoke(commandContext, null, out refreshStatus);
		}

		public static void Invoke(ICommandContext commandContext, string baseLink, out bool refreshStatus)
		{
			// The anonymous method cannot capture an out parameter, so the result goes into this
			// local and is copied out after Run returns. If Run never calls the delegate,
			// refreshStatus ends up false.
			bool rs = default(bool);
			TBStateMgr.Run(commandContext, TBProcess.TBJournal, delegate
			{
				JournalEntryDetailsCommand.InvokeInternal(commandContext, baseLink, out rs);
			});
			refreshStatus = rs;
		}

		private static void InvokeInternal(ICommandContext commandContext, string baseLink, out bool refreshStatus)
		{
			JournalEntryDetailsCommand.Validate(commandContext);
			JournalEntryDetailsOrchestrator journalEntryDetailsOrchestrator = new JournalEntryDetailsOrchestrator(commandContext);
			journalEntryDetailsOrchestrator.Run(-1, -1, false, baseLink);
			// The caller must refresh when the orchestrator asks for it, or whenever the active
			// workpaper is a write-up journal. With no workpaper, only the orchestrator decides.
			bool flag = false;
			bool flag2 = commandContext.Workpaper != null;
			if (flag2)
			{
				flag = (commandContext.Workpaper.WorkpaperType == WorkpaperType.WriteupJournal);
			}
			refreshStatus = (journalEntryDetailsOrchestrator.NeedsRefresh() || flag);
		}
	}
	public static class QuickViewCommand
	{
		public static void Invoke(ICommandContext commandContext)
		{
			// When this registry value reads true, the command throws a NullReferenceException
			// before any of its checks.
			bool boolSafely = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "QuickViewCommandException", false);
			if (boolSafely)
			{
				ForceNullReferenceException();
			}
			bool notEngagementWorkpaper = commandContext.NotEngagementWorkpaper;
			if (notEngagementWorkpaper)
			{
				throw new ErrorMessageException(MessageId._2030);
			}
			bool flag = !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
			if (flag)
			{
				// The same _1456 failure as in the journal command, but shown with the Critical
				// message box style.
				throw new ErrorMessageException(MessageId._1456, MsgBoxStyle.Critical);
			}
			new UI.MVP.Orchestrators.QuickViewOrchestrator(commandContext).RunWithStateMgr();
		}

		/// <summary>
		/// Reading Length on a null string always throws NullReferenceException, so this method
		/// never returns a value.
		/// </summary>
		public static int ForceNullReferenceException()
		{
			string text = null;
			return text.Length;
		}
	}
	public static class ColumnSetupCommand
	{
		/// <summary>
		/// Public, and runs the journal command's checks with the engagement-workpaper check
		/// (_2030) first.
		/// </summary>
		public static void ValidateContext(ICommandContext commandContext)
		{
			bool notEngagementWorkpaper = commandContext.NotEngagementWorkpaper;
			if (notEngagementWorkpaper)
			{
				throw new ErrorMessageException(MessageId._2030);
			}
			bool flag = !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
			if (flag)
			{
				throw new ErrorMessageException(MessageId._1456);
			}
			bool flag2 = !LicenseEntityQueries.HasTBLicense();
			if (flag2)
			{
				throw new ErrorMessageException(MessageId._47);
			}
		}

		public static void Invoke(ICommandContext commandContext)
		{
			// -1 is the starting view list id, and the id written back by the overload below is
			// discarded.
			int num = -1;
			ColumnSetupCommand.Invoke(commandContext, ref num);
		}

		public static void Invoke(ICommandContext commandContext, ref int viewListIntId)
		{
			// The ref value is copied into a local for the delegate and written back after Run, so
			// the caller receives SelectedViewListIntId. If the delegate throws, viewListIntId
			// keeps its incoming value.
			int vl = viewListIntId;
			TBStateMgr.Run(commandContext, TBProcess.ColumnSetup, delegate
			{
				ColumnSetupCommand.InvokeInternal(commandContext, ref vl);
			});
			viewListIntId = vl;
		}

		private static void InvokeInternal(ICommandContext commandContext, ref int viewListIntId)
		{
			ColumnSetupCommand.ValidateContext(commandContext);
			UI.MVP.ColumnSetup.ColumnSetupOrchestrator columnSetupOrchestrator = new UI.MVP.ColumnSetup.ColumnSetupOrchestrator(commandContext);
			columnSetupOrchestrator.Run(viewListIntId);
			viewListIntId = columnSetupOrchestrator.SelectedViewListIntId;
		}
	}
	public static class TBLinkDateFormatCommand
	{
		public static string Invoke(ICommandContext commandContext)
		{
			string result = new UI.MVP.Orchestrators.TBLinkDateFormatOrchestrator(commandContext).RunWithStateMgr();
			return result;
		}
	}
	public static class TBLinkInsertCommand
	{
		public static void InvokeNonmodal(ICommandContext commandContext, string tbLinkFormula, FontInformation fontInfo, UI.MVP.Presenters.TBLinkInsertPresenter.DelegateTbLinkInsertAction delegateTBLinkInsertAction)
		{
			bool notEngagementWorkpaper = commandContext.NotEngagementWorkpaper;
			if (notEngagementWorkpaper)
			{
				throw new ErrorMessageException(MessageId._2030);
			}
			// Only the engagement-workpaper check applies here. The orchestrator's return value is
			// stored in UI.ActiveNonmodalForms.HwndTBLinkInsert, and the action delegate is handed
			// to the orchestrator instead of being called here.
			UI.ActiveNonmodalForms.HwndTBLinkInsert = new UI.MVP.Orchestrators.TBLinkInsertOrchestrator(commandContext, tbLinkFormula, fontInfo).RunWithStateMgr(delegateTBLinkInsertAction);
		}
	}
	public static class TBLinkReplaceCommand
	{
		public static void Invoke(ICommandContext commandContext, BL.Office.TBLink.ITBLinkReplaceAction linkReplaceAction)
		{
			TBStateMgr.Run(commandContext, TBProcess.TBLinkMacro, delegate
			{
				TBLinkReplaceCommand.InvokeInternal(commandContext, linkReplaceAction);
			});
		}

		private static void InvokeInternal(ICommandContext commandContext, BL.Office.TBLink.ITBLinkReplaceAction linkReplaceAction)
		{
			// Checks run in this order: available outside an engagement, engagement workpaper, not
			// the trial balance itself, a usable trial balance in the binder, this workpaper not
			// in trash or conflict, writable, licensed. The first one that fails throws its
			// message id.
			bool availableOnlyInEngagement = commandContext.AvailableOnlyInEngagement;
			if (availableOnlyInEngagement)
			{
				throw new ErrorMessageException(MessageId._2070);
			}
			bool notEngagementWorkpaper = commandContext.NotEngagementWorkpaper;
			if (notEngagementWorkpaper)
			{
				throw new ErrorMessageException(MessageId._2030);
			}
			bool isTrialBalance = commandContext.Workpaper.IsTrialBalance;
			if (isTrialBalance)
			{
				throw new ErrorMessageException(MessageId._2040);
			}
			bool flag = !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
			if (flag)
			{
				throw new ErrorMessageException(MessageId._1456, MsgBoxStyle.Critical);
			}
			bool isInTrashOrConflict = commandContext.Workpaper.IsInTrashOrConflict;
			if (isInTrashOrConflict)
			{
				throw new ErrorMessageException(MessageId._2141, MsgBoxStyle.Critical);
			}
			bool isReadOnly = commandContext.Workpaper.IsReadOnly;
			if (isReadOnly)
			{
				throw new ErrorMessageException(MessageId._2130, MsgBoxStyle.Critical);
			}
			bool flag2 = !LicenseEntityQueries.HasTBLicense();
			if (flag2)
			{
				throw new ErrorMessageException(MessageId._47);
			}
			new UI.MVP.TBLinkReplace.TBLinkReplaceOrchestrator(commandContext, linkReplaceAction).Run();
		}
	}
	public static class TBTaxLinkStatusCommand
	{
		public static bool GetDynaLinkStatus(string binderGuid, string workpaperGuid)
		{
			bool result;
			// The context is disposed on leaving the using block, after the status has been read.
			// A binder and workpaper pair with no trial balance yields false instead of throwing.
			using (IContext context = BL.Context.Instance)
			{
				ITrialBalanceEntity trialBalance = context.GetTrialBalance((BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid);
				result = (trialBalance != null && trialBalance.TaxSoftwareInterface.IsDynaLinked);
			}
			return result;
		}

		public static int SetDynaLinkStatus(string binderGuid, string workpaperGuid, bool bStatus)
		{
			// The string GUIDs are converted by explicit casts, and AutoAppProxy's int result is
			// returned unchanged.
			return AutoAppProxy.SetDynaLinkStatus((BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid, bStatus);
		}

		public static int SetQuickLinkStatus(string binderGuid, string workpaperGuid, bool bStatus)
		{
			return AutoAppProxy.SetQuickLinkStatus((BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid, bStatus);
		}
	}
	public static class WriteupJournalEntryDetailsCommand
	{
		public static void Invoke(ICommandContext commandContext, ref bool refreshStatus)
		{
			// The incoming ref value seeds rs, but InvokeInternal's out parameter overwrites it
			// whenever the delegate runs, so the caller's value survives only if Run never calls
			// the delegate.
			bool rs = refreshStatus;
			TBStateMgr.Run(commandContext, TBProcess.TBWriteupJournal, delegate
			{
				WriteupJournalEntryDetailsCommand.InvokeInternal(commandContext, out rs);
			});
			refreshStatus = rs;
		}

		private static void InvokeInternal(ICommandContext commandContext, out bool refreshStatus)
		{
			bool notEngagementWorkpaper = commandContext.NotEngagementWorkpaper;
			if (notEngagementWorkpaper)
			{
				throw new ErrorMessageException(MessageId._2030);
			}
			// NeedsRefresh is read inside the using block, before the context is disposed.
			using (IContext instance = Context.Instance)
			{
				UI.MVP.WriteupJournalEntryDetails.IWriteupJournalFactory writeupJournalFactory = new UI.MVP.WriteupJournalEntryDetails.WriteupJournalFactory(instance, commandContext.BinderGuid, commandContext);
				// The orchestrator is built for the workpaper guid that the entry queries return
				// for the current binder and workpaper, not for the current workpaper directly.
				WorkpaperGuid initialTrialBalanceWorkpaperGuid = writeupJournalFactory.GetEntryQueries().GetInitialTrialBalanceWorkpaperGuid(commandContext.BinderGuid, commandContext.WorkpaperGuid);
				UI.MVP.WriteupJournalEntryDetails.IWriteupJournalOrchestrator orchestrator = writeupJournalFactory.GetOrchestrator(initialTrialBalanceWorkpaperGuid);
				orchestrator.Run();
				refreshStatus = orchestrator.NeedsRefresh;
			}
		}

		public static void UpdateBalances(ICommandContext commandContext, string cpbDate, string cpeDate)
		{
			// Unlike Invoke, this runs without TBStateMgr or any context checks, and the period
			// dates are passed on as strings.
			UI.UIStaticFunctions.UpdateWUJEBalance(commandContext.BinderGuid, commandContext.WorkpaperGuid, cpbDate, cpeDate);
		}
	}
}
