/*
 * Deletes one journal entry from a trial balance and keeps the stored account balances and the tax
 * quick-link data in step with the removal. The handler finds the trial balance and entry, opens a
 * quick-link update for the entry, and sends data requests that delete each line and rebuild the
 * affected account balances. It then deletes the header, refreshes the context time stamp, removes
 * the entry from the in-memory trial balance and commits the quick-link update. The database steps
 * run before the entity update, so balance rebuilding still sees the entry in memory and must
 * leave it out explicitly.
 */
using System.Linq;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.Requests.JournalEntries;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class JournalEntryDeleteRequestHandler : IRequestHandler
	{
		private readonly IContext _entityContext;
		private readonly ITBQuickLinkUpdate _quickLinkUpdate;
		/// <summary>
		/// Collects each distinct account touched by a deleted line, so the balance rebuild only
		/// sends balances for those accounts.
		/// </summary>
		private readonly List<IAccountEntity> _affectedAccounts = new List<IAccountEntity>();

		public JournalEntryDeleteRequestHandler(IContext entityContext, ITBQuickLinkUpdate tbQuickLinkUpdate)
		{
			_entityContext = entityContext;
			_quickLinkUpdate = tbQuickLinkUpdate;
		}

		/// <summary>
		/// Casts the untyped request, so any object that is not a JournalEntryDeleteRequest fails
		/// with an invalid cast exception.
		/// </summary>
		public RequestResult Handle(object request)
		{
			return Handle((JournalEntryDeleteRequest)request);
		}

		private RequestResult Handle(JournalEntryDeleteRequest request)
		{
			var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);

			if (trialBalance == null)
			{
				return RequestResult.Failure;
			}

			// A missing trial balance or entry returns Failure before any quick-link or database
			// work starts.
			var journalEntry = trialBalance.JournalEntries.FirstOrDefault(je => je.JournalEntryGuid == request.JournalEntryGuid);

			if (journalEntry == null)
			{
				return RequestResult.Failure;
			}

			UpdateTaxBegin(trialBalance, journalEntry);
			UpdateDatabase(trialBalance, journalEntry);
			UpdateEntity(trialBalance, request);
			UpdateTaxEnd();

			return RequestResult.Success;
		}

		/// <summary>
		/// Loads quick-link state for the trial balance's binder and workpaper and queues the
		/// entry; nothing is sent until UpdateTaxEnd commits.
		/// </summary>
		private void UpdateTaxBegin(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry)
		{
			_quickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
			_quickLinkUpdate.AddJournalEntryToUpdateList(journalEntry);
		}

		private void UpdateTaxEnd()
		{
			_quickLinkUpdate.CommitUpdate();
		}		

		private void UpdateDatabase(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry)
		{
			foreach (var line in journalEntry.Lines)
			{
				UpdateDatabaseLine_Delete(trialBalance, journalEntry, line);
			}

			// Must run after the line loop, which fills _affectedAccounts.
			UpdateDatabaseAffectedAccountBalances(trialBalance, journalEntry);

			UpdateDatabaseHeader(trialBalance, journalEntry);

			_entityContext.UpdateTimeStamp();
		}

		private void UpdateDatabaseLine_Delete(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, IJournalEntryLineEntity line)
		{
			var account = line.Account;
			if (!_affectedAccounts.Contains(account))
			{
				_affectedAccounts.Add(account);
			}

			var request = new JournalEntryLineDeleteDataRequest
				{
					TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
					JournalEntryGuid = journalEntry.JournalEntryGuid,
					JournalEntryDetailIntId = line.JournalEntryLineId,
				};
			_entityContext.TBDataContext.RequestSink.Handle(request);
		}

		private void UpdateDatabaseAffectedAccountBalances(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry)
		{
			// Proposed entries get no balance rebuild.
			if (journalEntry.JournalEntryType.JournalEntryTypeIntId == GlobalConstants.JournalEntryType.Proposed)
				return;

			var requestModel = new BulkBalanceUpdateDataRequest
			{
				TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
				BalanceTypePeriodMappingIntId = journalEntry.JournalEntryType.JournalEntryTypeIntId,
				AccountBalances = new List<BulkBalanceUpdateDataRequest.AccountBalance>()
			};

			// Each balance is the sum of Debit minus Credit over the account's lines in the other
			// entries of the same type. For example, lines of 100 debit and 30 credit elsewhere
			// give 70. The entry being deleted is still in trialBalance.JournalEntries here, so it
			// is excluded by reference.
			foreach (var affectedAccount in _affectedAccounts)
			{
				requestModel.AccountBalances.Add(new BulkBalanceUpdateDataRequest.AccountBalance
					{
						AccountIntId = affectedAccount.AccountIntId,
						Balance = trialBalance.JournalEntries.Where(je =>
						                                            je.JournalEntryType.JournalEntryTypeIntId == journalEntry.JournalEntryType.JournalEntryTypeIntId &&
						                                            je != journalEntry).Sum(je => je.Lines.Where(l => l.Account == affectedAccount).Sum(l => l.Debit - l.Credit))
					});
			}

			// With no affected accounts, for example an entry without lines, no bulk request is
			// sent.
			if (requestModel.AccountBalances.Any())
			{
				_entityContext.TBDataContext.RequestSink.Handle(requestModel);
			}
		}

		private void UpdateDatabaseHeader(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry)
		{
			var request = new JournalEntryHeaderDeleteDataRequest
				{
					TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
					JournalEntryGuid = journalEntry.JournalEntryGuid
				};
			_entityContext.TBDataContext.RequestSink.Handle(request);
		}

		/// <summary>
		/// Removes the entry from the in-memory trial balance by passing the same request to the
		/// entity.
		/// </summary>
		private void UpdateEntity(ITrialBalanceEntity trialBalance, JournalEntryDeleteRequest request)
		{
			trialBalance.Handle(request);
		}
	}
}
