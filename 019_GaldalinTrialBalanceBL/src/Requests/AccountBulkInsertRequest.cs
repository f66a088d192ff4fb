/*
 * Carries the inputs for one bulk insert of accounts: the AccountData list in Models, the trial
 * balance, workpaper, binder and file room it targets, and settings such as the balance column,
 * grouping list and lock owner. It holds no logic; every property is a plain settable value.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests.Accounts;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Requests
{
  public class AccountBulkInsertRequest
  {
    public Int64 TrialBalanceIntId { get; set; }
    /// <summary>
    /// The trial balance is identified twice, by integer id and by GUID, and nothing here keeps the
    /// two consistent.
    /// </summary>
    public TrialBalanceGuid TrialBalanceGuid { get; set; }
    public WorkpaperGuid WorkpaperGuid { get; set; }
    public BinderGuid BinderGuid { get; set; }
    public FileRoomGuid FileRoomGuid { get; set; }
    public Boolean Append { get; set; }
    public Int16 BalanceTypePeriodMappingIntId { get; set; }
    public ColumnId BalanceColumnId { get; set; }
    public string GroupingListName { get; set; }
    public Int32 GroupingListId { get; set; }
    public string LockOwnerName { get; set; }
    public string TargetMachineName { get; set; }
    public bool UseFundMask { get; set; }
    public List<AccountData> Models { get; set; }
  }
}
