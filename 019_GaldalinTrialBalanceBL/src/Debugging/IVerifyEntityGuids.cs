/*
 * Declares checks that tell whether a strongly typed id is a client, binder, trial balance or
 * workpaper id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Debugging
{
    public interface IVerifyEntityGuids
    {
        bool IsClientId(ClientGuid clientGuid);
        bool IsBinderGuid(BinderGuid binderGuid);
        bool IsTrialBalanceGuid(TrialBalanceGuid trialBalanceGuid);
        bool IsWorkpapaerGuid(WorkpaperGuid workpaperGuid);
    }
}
