/*
 * Wraps one AccountDataModel as a request payload and holds no logic.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedAccountUpdateDataRequest
    {
        public AccountDataModel Model { get; set; }
    }
}
