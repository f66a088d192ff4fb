/*
 * Request wrapping a single account data model with no other fields.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class AccountUpdateDataRequest
    {
        public AccountDataModel Account { get; set; }
    }
}
