/*
 * Request bundling an account data model with a fund identifier string and three typed identifiers
 * for file room, binder and workpaper.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class AccountUpdateFundDataRequest
    {
        public AccountDataModel Account { get; set; }
        public string FundCharId { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
    }
}
