/*
 * Carries a batch of accounts to insert in bulk, scoped by file room, binder and workpaper
 * identifiers, with three flags; each account extends the account data model with a decimal
 * balance.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Requests.Accounts
{
    public class AccountBulkInsertDataRequest
    {
        public bool Append { get; set; }
        public bool IsWriteup { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public bool UseFundMask { get; set; }
        /// <summary>
        /// Nothing here creates the list, so it stays null unless the caller assigns it.
        /// </summary>
        public List<AccountData> Models { get; set; }
    }

    public class AccountData : AccountDataModel
    {
        public decimal Balance { get; set; }
    }
}
