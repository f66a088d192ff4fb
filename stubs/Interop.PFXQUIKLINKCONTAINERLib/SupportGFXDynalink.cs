// Stand-in for SupportGFXDynalink of the COM type library PFXQUIKLINKCONTAINERLib (the trial balance link
// container, created through CLSID F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9). Only the members the product calls;
// the real component is not here.
namespace PFXQUIKLINKCONTAINERLib
{
    public interface SupportGFXDynalink
    {
        bool Login(string bstrAuthenticationKey);
        bool IsGFXDynalinked(string binderGuid, string trialBalanceGuid);
        bool IsNFXDynalinked(string binderGuid, string trialBalanceGuid);
        bool IsGFX(string binderGuid, string trialBalanceGuid);
        bool IsNFX(string binderGuid, string trialBalanceGuid);
        bool HasDesktopUpdatesEntries(string binderGuid, string trialBalanceGuid);
        bool SaveTrialBalanceChanges(string binderGuid, string trialBalanceGuid, string lineNumber, string compFileString);
    }
}
