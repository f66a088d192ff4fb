/*
 * Answers read-only questions about a binder and its trial balances for write-up journal work. It
 * lists journal types, accounts, entries and settings, checks whether an abbreviation or account
 * id is already taken, tests entry dates against the binder's current period, and chooses which
 * write-up trial balance workpaper to start from. Every method looks up the binder or trial
 * balance again through the injected context, and the class holds no other state. Workpapers that
 * already carry client journal entries are left out wherever a trial balance is offered or chosen,
 * using HasCJEntries.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataAccess;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
  public class WriteupJournalQueries : IWriteupJournalQueries
  {
    private readonly IContext _context;

    public WriteupJournalQueries(IContext context) => this._context = context;

    /// <summary>
    /// Throws a plain Exception when the trial balance is missing, whereas AllJournalTypes returns
    /// the same list but throws ArgumentOutOfRangeException.
    /// </summary>
    public List<IWriteUpJournalTypeEntity> GetAllJournalTypes(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid)
    {
      ITrialBalanceEntity trialBalance = this._context.GetTrialBalance(binderGuid, trialBalanceGuid);
      if (trialBalance == null)
        throw new Exception("Trial Balance not found");
      return trialBalance.WriteUpJournalTypes.ToList<IWriteUpJournalTypeEntity>();
    }

    public bool JournalTypeAbbreviationExists(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid,
      int? journalTypeId,
      string newValue)
    {
      // The type whose id equals journalTypeId is skipped, so a type being edited does not clash
      // with its own abbreviation. When journalTypeId is null, the lifted != is true for every
      // type, so all types are checked. For example, with types {1:"AP"} and newValue "AP", id 1
      // gives false and a null id gives true. The match is exact and case-sensitive.
      return this.GetAllJournalTypes(binderGuid, trialBalanceGuid).Where<IWriteUpJournalTypeEntity>(t => t.Abbreviation == newValue && (int) t.Id != journalTypeId).ToList<IWriteUpJournalTypeEntity>().Any<IWriteUpJournalTypeEntity>();
    }

    public bool AccountExists(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid,
      int? newId)
    {
      // A null id means no account is given, so false is returned before any lookup.
      if (!newId.HasValue)
        return false;
      return this._context.GetTrialBalance(binderGuid, trialBalanceGuid).Accounts.Any<IAccountEntity>(a => a.AccountIntId == newId.Value);
    }

    public List<IWriteUpJournalTypeEntity> AllJournalTypes(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid)
    {
      ITrialBalanceEntity trialBalance = this._context.GetTrialBalance(binderGuid, trialBalanceGuid);
      if (trialBalance == null)
        throw new ArgumentOutOfRangeException(nameof (trialBalanceGuid));
      return trialBalance.WriteUpJournalTypes.ToList<IWriteUpJournalTypeEntity>();
    }

    public List<IWorkpaperEntity> AllWriteupTrialBalances(BinderGuid binderGuid)
    {
      // Trashed workpapers and workpapers that already hold client journal entries are excluded.
      return this._context.GetBinder(binderGuid).GetWriteUpTrialBalanceWorkpapers().Where<IWorkpaperEntity>(t => !t.IsTrash && !this.HasCJEntries(t)).ToList<IWorkpaperEntity>();
    }

    public IWorkpaperEntity GetDefaulTrialBalance(
      BinderGuid binderGuid,
      WorkpaperGuid workpaperGuid)
    {
      return this._context.GetBinder(binderGuid).GetWorkpaper(workpaperGuid);
    }

    public List<IAccountEntity> AllAccounts(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid)
    {
      ITrialBalanceEntity trialBalance = this._context.GetTrialBalance(binderGuid, trialBalanceGuid);
      if (trialBalance == null)
        throw new ArgumentOutOfRangeException(nameof (trialBalanceGuid));
      return trialBalance.Accounts.ToList<IAccountEntity>();
    }

    public List<IWriteUpJournalEntryEntity> GetWriteUpJournalEntries(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid,
      int journalTypeId)
    {
      ITrialBalanceEntity trialBalance = this._context.GetTrialBalance(binderGuid, trialBalanceGuid);
      if (trialBalance == null)
        throw new ArgumentOutOfRangeException(nameof (trialBalanceGuid));
      IBinderEntity binder = this.GetBinder(binderGuid);
      // Keeps only entries of the given type whose transaction date falls within the binder's
      // current period, inclusive and comparing date parts only. The binder's CpbDate and CpeDate
      // must be set, because .Value throws otherwise. Results are sorted by date, then entry
      // character number, then id, so entries that tie on the first two keys still come out in a
      // stable order.
      return trialBalance.WriteUpJournalEntries
        .Where<IWriteUpJournalEntryEntity>(e => e.JournalType.Id == journalTypeId)
        .Where<IWriteUpJournalEntryEntity>(e => e.TransactionDate.Date >= binder.CpbDate.Value.Date && e.TransactionDate.Date <= binder.CpeDate.Value.Date)
        .OrderBy<IWriteUpJournalEntryEntity, DateTime>(e => e.TransactionDate)
        .ThenBy<IWriteUpJournalEntryEntity, string>(e => e.JournalEntryCharNo)
        .ThenBy<IWriteUpJournalEntryEntity, int>(e => e.Id)
        .ToList<IWriteUpJournalEntryEntity>();
    }

    public IWriteUpJournalSettingEntity JournalTypeOptions(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid,
      int journalTypeId)
    {
      ITrialBalanceEntity trialBalance = this._context.GetTrialBalance(binderGuid, trialBalanceGuid);
      if (trialBalance == null)
        throw new ArgumentOutOfRangeException(nameof (trialBalanceGuid));
      // Returns null when no setting exists for the journal type.
      return trialBalance.WriteUpJournalSettings.FirstOrDefault<IWriteUpJournalSettingEntity>(s => s.WriteUpJournalTypeId == journalTypeId);
    }

    public IBinderEntity GetBinder(BinderGuid binderGuid) => this._context.GetBinder(binderGuid);

    public bool IsValidEntryDate(BinderGuid binderGuid, DateTime date)
    {
      IBinderEntity binder = this.GetBinder(binderGuid);
      if (binder == null)
        throw new Exception("Binder not found");
      if (!binder.CpbDate.HasValue)
        throw new Exception("Binder current period begin date not set");
      if (!binder.CpeDate.HasValue)
        throw new Exception("Binder current period end date not set");
      DateTime periodBegin = binder.CpbDate.Value;
      // The end date is pushed to 23:59:59 so that entries timed during the last day still fall
      // inside the period, for example 18:00 on the end day.
      DateTime periodEnd = binder.CpeDate.Value.Add(new TimeSpan(23, 59, 59));
      // Both bounds are inclusive.
      if (!(date >= periodBegin))
        return false;
      return date <= periodEnd;
    }

    public WorkpaperGuid GetInitialTrialBalanceWorkpaperGuid(
      BinderGuid binderGuid,
      WorkpaperGuid commandContextWorkpaperGuid)
    {
      IBinderEntity binder = this.GetBinder(binderGuid);
      if (binder == null)
        throw new Exception("Binder not found");
      // The workpaper from the command context is preferred, but only if it exists, is a write-up
      // trial balance and has no client journal entries; otherwise the method falls back to
      // searching all of them.
      if (commandContextWorkpaperGuid != null)
      {
        IWorkpaperEntity workpaper = binder.GetWorkpaper(commandContextWorkpaperGuid);
        if (workpaper != null && workpaper.IsWriteUpTrialBalance() && !this.HasCJEntries(workpaper))
          return commandContextWorkpaperGuid;
      }
      List<IWorkpaperEntity> writeUpTrialBalances = binder.GetWriteUpTrialBalanceWorkpapers().Where<IWorkpaperEntity>(t => !t.IsTrash).ToList<IWorkpaperEntity>();
      // Two separate errors tell apart the case of no write-up trial balances at all from the case
      // where every one already has client entries.
      if (!writeUpTrialBalances.Any<IWorkpaperEntity>())
        throw new ErrorMessageException(MessageId.WUJOCNH);
      List<IWorkpaperEntity> withoutCJEntries = writeUpTrialBalances.Where<IWorkpaperEntity>(t => !this.HasCJEntries(t)).ToList<IWorkpaperEntity>();
      if (!withoutCJEntries.Any<IWorkpaperEntity>())
        throw new ErrorMessageException(MessageId.WUJOCNHM);
      // Picks the first qualifying workpaper in the order GetWriteUpTrialBalanceWorkpapers returns
      // them.
      return withoutCJEntries.First<IWorkpaperEntity>().WorkpaperGuid;
    }

    /// <summary>
    /// Client entries are those whose type id equals GlobalConstants.JournalEntryType.Client;
    /// entries with no type are not counted.
    /// </summary>
    private bool HasCJEntries(IWorkpaperEntity trialBalance)
    {
      return trialBalance.GetAsTrialBalance().JournalEntries.Any<IJournalEntryEntity>(t => t.JournalEntryType != null && t.JournalEntryType.JournalEntryTypeIntId == GlobalConstants.JournalEntryType.Client);
    }
  }
}
